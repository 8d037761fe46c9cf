/*
 * Groups shops under one category for a grouped list view; being an observable collection, it
 * raises change events as shops are added or removed, and only the first group shows a top line
 * over its header.
 */
using System.Collections.ObjectModel;
using System.Security.Cryptography.X509Certificates;
using Xamarin.Forms;

namespace MideVo.Models
{
    public class CShopGroupForList : ObservableCollection<CShop>
    {
        public CShopCategory ShopCategory { get; set; }
        public string GroupName { get; set; }
        public bool IsFirstGroup { get; set; } = false;

        public GridLength GridLengthOfHeaderTopLine
        {
            get
            {
                // 1 versus 0 units: later groups collapse the line to zero height.
                if (this.IsFirstGroup)
                {
                    return new GridLength(1);
                }
                else
                {
                    return new GridLength(0); ;
                }
            }
        }

        public CShopGroupForList()
        {
        }
    }


}
