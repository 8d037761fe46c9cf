using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using System.Threading.Tasks;
using MideVo;
using FenmeTra;

namespace MideVo.Models
{
    /// <summary>
    /// Bindable category holding its shops and the follow flag, which uses the same checkmark rule
    /// as a shop.
    /// </summary>
    public class CShopCategory : Prism.Mvvm.BindableBase, ICShopCategory
    {
        private int _shopCategoryId;
        public int ShopCategoryId
        {
            get { return _shopCategoryId; }
            set { SetProperty(ref _shopCategoryId, value); }
        }

        private string _shopCategoryName = "";
        public string ShopCategoryName
        {
            get { return _shopCategoryName; }
            set { SetProperty(ref _shopCategoryName, value); }
        }

        private List<CShop> _shops = new List<CShop>();
        public List<CShop> Shops
        {
            get { return _shops; }
            set { SetProperty(ref _shops, value); }
        }

        private int _isFollow;
        public int IsFollow
        {
            get { return _isFollow; }
            set
            {
                if (value == 1)
                {
                    CheckMarkImageSource = (ImageSource)"checkmark1.png";
                }
                else
                {
                    CheckMarkImageSource = (ImageSource)"checkmark0.png";
                }
                SetProperty(ref _isFollow, value);
            }
        }

        private ImageSource _checkMarkImageSource = (ImageSource)"checkmark0.png";
        public ImageSource CheckMarkImageSource
        {
            get { return _checkMarkImageSource; }
            set { SetProperty(ref _checkMarkImageSource, value); }
        }

        public CShopCategory()
        {
        }

        public void UpdateWithJson(ShopCategoryJson json)
        {
            this.ShopCategoryId = json.ShopCategoryId;
            this.ShopCategoryName = json.ShopCategoryName;
            // Not awaited. This method returns at the first download, and Shops is replaced later,
            // so Shops may still hold the previous list right after this call.
            UpdateShops(json.Shops);
        }

        /// <summary>
        /// Shops are loaded one at a time in server order. Shops is assigned only once every shop
        /// has finished.
        /// </summary>
        private async Task UpdateShops(List<ShopJson> detailShops)
        {
            List<CShop> shops = new List<CShop>();
            foreach (var shopJson in detailShops)
            {
                CShop shop = new CShop();
                await shop.UpdateWithJson(shopJson);
                shops.Add(shop);
            }
            this.Shops = shops;
        }
    }
}
