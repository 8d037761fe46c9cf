/*
 * Lets the user toggle follow flags on either shop categories or individual shops, and then submit
 * them. The selected service's FollowMode decides which of the two is used. On navigation the
 * matching list is made visible and its data is fetched; a success result saves the data manager,
 * and any other result shows the API error and closes the modal. The two tap commands flip
 * IsFollow on the tapped object and clear SelectedItem. The submit command uses the same
 * FollowMode test to send categories or shops, and closes the modal only on success.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using FenmeTra;
using System.Runtime.CompilerServices;
using MideVo.Models;
using MideVo.Utilities;

namespace MideVo.ViewModels
{
    public class FollowSelectPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Visibility flags for the two lists. OnNavigatedTo sets at most one of them to true, and
        /// nothing in this class sets either back to false.
        /// </summary>
        private bool _isVisibleListViewCategory;
        private bool _isVisibleListViewShop;
        /// <summary>
        /// Bound list selection. The tap commands set it back to null after each toggle, and
        /// SetProperty raises a change notification for any bound view.
        /// </summary>
        private Object _SelectedItem;
        public bool IsVisibleListViewCategory
        {
            get
            {
                return _isVisibleListViewCategory;
            }
            set
            {
                SetProperty(ref _isVisibleListViewCategory, value);
            }
        }
        public bool IsVisibleListViewShop
        {
            get
            {
                return _isVisibleListViewShop;
            }
            set
            {
                SetProperty(ref _isVisibleListViewShop, value);
            }
        }
        public object SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                this.SetProperty(ref this._SelectedItem, value);
            }
        }
        public DelegateCommand<CShopGroupForList> CommandTapSelectionCategory { get; private set; }
        public DelegateCommand<CShop> CommandTapSelectionShop { get; private set; }
        public DelegateCommand CommandTapSubmit { get; private set; }

        public FollowSelectPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [FollowSelectPageViewModel] コンストラクタ");
            this.Title = "フォロー選択";
            // Each tap command receives the tapped item as its parameter, typed as the element of
            // the list it serves.
            this.CommandTapSelectionCategory = new DelegateCommand<CShopGroupForList>(CTapSelectionCategory);
            this.CommandTapSelectionShop = new DelegateCommand<CShop>(CTapSelectionShop);
            this.CommandTapSubmit = new DelegateCommand(CTapSubmit);
        }

        /// <summary>
        /// Waits for the follow list without blocking the UI thread; a FollowMode other than the two
        /// handled leaves result at Success with neither list shown.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            var result = Result.Success;
            if (DataManager.SelectedService.ServiceDetail.FollowMode == FollowMode.CategolyFollow)
            {
                this.IsVisibleListViewCategory = true;
                result = await DataManager.SelectedService.ServiceDetail.GetFollowCategories();
            }
            else if (DataManager.SelectedService.ServiceDetail.FollowMode == FollowMode.ShopFollow)
            {
                this.IsVisibleListViewShop = true;
                result = await DataManager.SelectedService.ServiceDetail.GetFollowShops();
                DataManager.forDebug("COMMAND [ FollowSelectPageViewModel ] OnNavigatedTo() result A: " + result.ToString());
            }
            DataManager.forDebug("COMMAND [ FollowSelectPageViewModel ] OnNavigatedTo() result B: " + result.ToString());
            // When either fetch fails, the page reports the error and then closes itself, so the
            // user is not left on a list that failed to load.
            if (result == Result.Success)
            {
                DataManager.SaveAsync();
            }
            else
            {
                DidGetApiErrorReslutAsync(result, true);
                if (CommandCloseModal.CanExecute())
                {
                    CommandCloseModal.Execute();
                }
            }
        }

        private void CTapSelectionCategory(CShopGroupForList group)
        {
            DataManager.forDebug("COMMAND [ FollowSelectPageViewModel ] CTapSelectionCategory() target : " + group);
            // Any value other than 1 counts as not followed: 1 becomes 0, while 0, or any other
            // number such as 2, becomes 1.
            if (group.ShopCategory.IsFollow == 1)
            {
                group.ShopCategory.IsFollow = 0;
            }
            else
            {
                group.ShopCategory.IsFollow = 1;
            }
            DataManager.forDebug("COMMAND [ FollowSelectPageViewModel ] CTapSelectionCategory() IsFollow : " + group.ShopCategory.IsFollow.ToString());
            this.SelectedItem = null;
        }
        private void CTapSelectionShop(CShop shop)
        {
            DataManager.forDebug("COMMAND [ FollowSelectPageViewModel ] CTapSelectionShop() target : " + shop);
            // Uses the same toggle as for categories, applied directly to the shop: 1 becomes 0
            // and every other value becomes 1.
            if (shop.IsFollow == 1)
            {
                shop.IsFollow = 0;
            }
            else
            {
                shop.IsFollow = 1;
            }
            this.SelectedItem = null;
        }

        private async void CTapSubmit()
        {
            // Starts at Success, so a FollowMode that matches neither handled value sends nothing
            // and simply closes the modal.
            var result = Result.Success;
            if (DataManager.SelectedService.ServiceDetail.FollowMode == FollowMode.CategolyFollow)
            {
                result = await DataManager.SelectedService.ServiceDetail.PutFollowCategories();
            }
            else if (DataManager.SelectedService.ServiceDetail.FollowMode == FollowMode.ShopFollow)
            {
                result = await DataManager.SelectedService.ServiceDetail.PutFollowShops();
            }
            if (result == Result.Success)
            {
                if (CommandCloseModal.CanExecute())
                {
                    CommandCloseModal.Execute();
                }
            }
            else
            {
                // On failure the modal stays open, and nothing on this page resets the toggled
                // flags, so the user can submit again.
                await DidGetApiErrorReslutAsync(result, true);
            }
        }
    }
}
