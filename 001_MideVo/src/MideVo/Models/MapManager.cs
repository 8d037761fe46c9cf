/*
 * Builds and holds map state for a list of shop groups: one Google Maps pin per shop, camera
 * positions and the shop currently selected on the map. The list constructor or UpdatePins stores
 * the groups and rebuilds Pins, downloading a custom pin image when a shop names one.
 * SelectShopOnMap searches the same groups and copies the matching shop into SelectedShopOnMap.
 * GetPositionCurrentLocation returns a device position, falling back to fixed coordinates.
 */
using MideVo.Utilities;
using MideVo.Views.Controls;
using Prism.Common;
using Prism.Navigation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Numerics;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Mvvm;
using Xamarin.Forms.GoogleMaps;


namespace MideVo.Models
{
	public class MapManager : Prism.Mvvm.BindableBase
    {
		/// <summary>
		/// After the parameterless constructor, ShopGroups stays null until UpdatePins runs.
		/// CreatePins and SelectShopOnMap enumerate it, so calling them before then throws a
		/// NullReferenceException.
		/// </summary>
		private ObservableCollection<CShopGroupForList> ShopGroups { get; set; }
		public CameraPosition ShopsCameraPosition { get; set; }
		public CameraPosition ShopCameraPosition { get; set; }
		/// <summary>
		/// SetProperty raises PropertyChanged only when the whole object is replaced.
		/// SelectShopOnMap edits this object's fields in place instead of replacing it.
		/// </summary>
		public CShop SelectedShopOnMap { get { return _selectedShopOnMap; } set { SetProperty(ref _selectedShopOnMap, value); } }
		public List<Pin> Pins = new List<Pin>();
		public CShop _selectedShopOnMap = new CShop();

		public MapManager()
        {

        }
		public MapManager(ObservableCollection<CShopGroupForList> shopGroups)
		{
            this.ShopGroups = shopGroups;
			// Wait blocks the constructor until every pin is built, including any pin-image
			// downloads.
			CreatePins().Wait();
        }

		public async Task<Position> GetPositionCurrentLocation()
        {
			// These fixed coordinates are returned whenever no last known location exists or any
			// exception is caught below.
			Position curretPosition = new Position(35.691825, 139.7687431);

            try
            {
                // Only the cached last known location is read and no new fix is requested, so this
                // can be null on a device that has no cached location yet.
                var location = await Geolocation.GetLastKnownLocationAsync();

                if (location != null)
                {
                    curretPosition = new Position(location.Latitude, location.Longitude);


                }
                return curretPosition;
            }
            catch (FeatureNotSupportedException)
            {
                return curretPosition;
            }
            catch (FeatureNotEnabledException)
            {
                return curretPosition;
            }
            catch (PermissionException)
            {
                return curretPosition;
            }
            catch (Exception)
            {
                return curretPosition;
            }
        }

		public void UpdateShopsCameraPosition()
        {
            double latitude = this.SelectedShopOnMap.Latitude;
            double longitude = this.SelectedShopOnMap.Longitude;
			// Centers on the selected shop at zoom 17. ShopsCameraPosition is a plain
			// auto-property, so this assignment raises no change event.
			this.ShopsCameraPosition = new CameraPosition(new Position(latitude, longitude), 17.0);
        }

		public async Task UpdatePins(ObservableCollection<CShopGroupForList> shopGroups)
        {
			this.ShopGroups = shopGroups;
			await CreatePins();
        }
		private async Task CreatePins()
        {
			// Pins are gathered in a new list and assigned at the end, so Pins keeps the previous
			// set until the whole rebuild has finished.
			List<Pin> newPins = new List<Pin>();
            foreach (CShopGroupForList shopGroup in this.ShopGroups)
            {
                foreach (CShop shop in shopGroup)
                {
                    //Pin作成（画像表示のカスタマイズ用）
                    //https://github.com/amay077/Xamarin.Forms.GoogleMaps/wiki/BitmapDescriptorFactory
                    //https://forums.xamarin.com/discussion/111751/click-even-on-map-custom-marker-in-xamarin-forms-googlemaps

                    //Binding PinのBindingする画像
                    ImageSource imageSource;
                    if(String.IsNullOrEmpty(shop.InnerMapFilename))
                    {
						// A shop without a map image file gets pin_red.png. The string converts
						// implicitly to an ImageSource.
						imageSource = "pin_red.png";
                    }
					else
                    {
						//画像をダウンロード
						string uriBase = (string)Application.Current.Resources["BaseAddressS3"];
						var pinImage = new CfHttpClientForImageDownload(uriBase, shop.InnerMapFilename, "");
						// The image is downloaded only when the local file is absent, so later
						// rebuilds reuse it. After ConfigureAwait(false), the rest of the loop and
						// the final Pins assignment may continue on a thread-pool thread.
						if (!pinImage.DownloadFileExists())
						{
							await pinImage.DownloadFileIfNeedAsync().ConfigureAwait(false);
						}

                        imageSource = pinImage.FilePath;
                    }
						
					// Tag holds the ShopId, the same key SelectShopOnMap matches on. The icon is
					// rendered from a BindingPinView built with the chosen image.
					Pin pin = new Pin
                    {
                        Tag = shop.ShopId,
                        Label = shop.ShopName,
                        Position = new Position(shop.Latitude, shop.Longitude),
                        Icon = BitmapDescriptorFactory.FromView(new BindingPinView("", imageSource)),

					};
					newPins.Add(pin);
                }
            }
            this.Pins = newPins;
        }

        public void SelectShopOnMap(int shopId, double displayWidth)
        {
            
            foreach (CShopGroupForList shopGroup in ShopGroups)
            {
                foreach (CShop shop in shopGroup)
                {
                    // The loops do not stop at a match. If a shopId appears in more than one
                    // group, the last copy wins; if none matches, the selection keeps its previous
                    // values.
                    if (shop.ShopId == shopId)
                    {
                        this.SelectedShopOnMap.ShopId = shop.ShopId;
                        this.SelectedShopOnMap.ShopName = shop.ShopName;
                        this.SelectedShopOnMap.Latitude = shop.Latitude;
                        this.SelectedShopOnMap.Longitude = shop.Longitude;
                        this.SelectedShopOnMap.InnerMapFilename = shop.InnerMapFilename;
                        this.SelectedShopOnMap.Tel = shop.Tel;
                        this.SelectedShopOnMap.Access = shop.Access;
                        this.SelectedShopOnMap.BusinessHours = shop.BusinessHours;
                        this.SelectedShopOnMap.Holiday = shop.Holiday;
                        this.SelectedShopOnMap.ShopMessage = shop.ShopMessage;
                        this.SelectedShopOnMap.Address = shop.Address;
                        this.SelectedShopOnMap.ShopImageFilename = shop.ShopImageFilename;
                        this.SelectedShopOnMap.ShopImageWidth = shop.ShopImageWidth;
                        this.SelectedShopOnMap.ShopImageHeight = shop.ShopImageHeight;
                        this.SelectedShopOnMap.ShopImages = shop.ShopImages;
						// Image sources are refreshed for the given display width only after all
						// fields have been copied.
						this.SelectedShopOnMap.UpdateImageSource(displayWidth);

                    }
                }
            }

        }
   }
}
