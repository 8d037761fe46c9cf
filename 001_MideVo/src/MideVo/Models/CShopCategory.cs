/*
 * Holds one shop category as a bindable model with its list of shops and a follow flag.
 * UpdateWithJson copies the id and name, then starts UpdateShops, which builds one CShop per JSON
 * entry and starts each shop's own update. IsFollow keeps CheckMarkImageSource matched to the
 * flag, as CShop does.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using System.Threading.Tasks;
using MideVo;
using FenmeTra;

namespace MideVo.Models
{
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
                // Only 1 shows checkmark1.png; every other value shows checkmark0.png, and the
                // image is set even when IsFollow does not change.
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
            // Not awaited: Shops holds every shop when this returns; their images load afterwards.
            UpdateShops(json.Shops);
        }

        /// <summary>
        /// Shops are kept in server order and assigned at once, so the shop groups built right
        /// after see them; each shop's image then downloads on its own.
        /// </summary>
        private async Task UpdateShops(List<ShopJson> detailShops)
        {
            // A null detailShops throws in the foreach; the exception is captured in the returned
            // Task, which UpdateWithJson does not await, so Shops keeps its old list.
            List<CShop> shops = new List<CShop>();
            List<Task> updates = new List<Task>();
            foreach (var shopJson in detailShops)
            {
                CShop shop = new CShop();
                // Each shop's UpdateWithJson sets its text fields before its first await, so shops
                // added here already carry name and address; only image work may still be pending.
                updates.Add(shop.UpdateWithJson(shopJson));
                shops.Add(shop);
            }
            this.Shops = shops;
            // With no shops the list of tasks is empty and WhenAll completes at once.
            await Task.WhenAll(updates);
        }
    }
}
