/*
 * Holds app-wide settings from an AppJson: the lowest allowed version, the screen list, and the
 * images for the home screen. UpdateWithJson rebuilds Screens, a capped HomeImages list and
 * CarouselImages. VersionChkeck compares a given version with LowestVersion and sets
 * IsUnavailableVerson. LoadImagesOnHome decides on the main thread whether the home list is shown.
 * The HomeImagesOnDisplay setter then builds the displayed list from the stored images, adding
 * rows for custom buttons and the carousel.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Prism.Mvvm;
using System;
using Xamarin.Forms;
using System.Linq;
using FenmeTra;
using MideVo.Utilities;

namespace MideVo.Models
{
    public class CServiceApp : BindableBase, ICServiceApp, INotifyPropertyChanged
    {
        private int _appId;
        public int AppId
        {
            get { return _appId; }
            set { SetProperty(ref _appId, value); }
        }

        /// <summary>
        /// Default used until UpdateWithJson supplies the server value.
        /// </summary>
        private string _lowestVersion = "2.0.0";
        public string LowestVersion
        {
            get { return _lowestVersion; }
            set { SetProperty(ref _lowestVersion, value); }
        }

        private int _screenStartNumber;
        public int ScreenStartNumber
        {
            get { return _screenStartNumber; }
            set { SetProperty(ref _screenStartNumber, value); }
        }

        private ObservableCollection<CScreen> _screens = new ObservableCollection<CScreen>();
        public ObservableCollection<CScreen> Screens
        {
            get { return _screens; }
            set { SetProperty(ref _screens, value); }
        }

        /// <summary>
        /// Created lazily so readers never get null, though creating it here raises no change
        /// notification.
        /// </summary>
        private ObservableCollection<CHomeImage> _homeImages;
        public ObservableCollection<CHomeImage> HomeImages
        {
            get
            {
                if (_homeImages == null)
                {
                    _homeImages = new ObservableCollection<CHomeImage>();
                }

                return _homeImages;
            }

            set { SetProperty(ref _homeImages, value); }
        }

        /// <summary>
        /// After being set to null, the next read creates a new empty collection.
        /// </summary>
        private ObservableCollection<CHomeImage> _homeImagesOnDisplay;
        public ObservableCollection<CHomeImage> HomeImagesOnDisplay
        {
            get
            {
                if (_homeImagesOnDisplay != null)
                {
                    return _homeImagesOnDisplay;
                }
                else
                {
                    _homeImagesOnDisplay = new ObservableCollection<CHomeImage>();
                    return _homeImagesOnDisplay;
                }
            }

            // The setter never stores value itself. It builds a new list that may start with a
            // custom-buttons row and a carousel row, then appends only the entries of value that
            // have an ImageFilename.
            set
            {
                if (value != null)
                {
                    ObservableCollection<CHomeImage> list = new ObservableCollection<CHomeImage>();
                    double displayWidth = DependencyService.Get<IPlatformService>().DisplayWidth;

                    // Reads IsDisplayCustomButtonsOnHome and CarouselImages at assignment time, so
                    // both must already be set; LoadImagesOnHome sets the flag first.
                    if (IsDisplayCustomButtonsOnHome == true)
                    {
                        CHomeImage item = new CHomeImage();
                        // Row heights scale with display width against a 760-wide layout: at width
                        // 380 the buttons row is (int)(380*200/760) = 100 and the carousel row is
                        // (int)(380*470/760) = 235.
                        item.ImageViewHeight = (int)(displayWidth * 200 / 760);
                        item.IsCustomButtonsView = true;
                        list.Add(item);
                    }

                    if (CarouselImages.Count > 0)
                    {
                        CHomeImage item = new CHomeImage();
                        item.ImageViewHeight = (int)(displayWidth * 470 / 760);
                        item.IsCarouselImages = true;
                        list.Add(item);
                    }

                    for (int i = 0; i < value.Count(); i++)
                    {
                        CHomeImage homeImage = value[i];

                        if (!string.IsNullOrEmpty(homeImage.ImageFilename))
                        {
                            list.Add(homeImage);
                        }
                    }

                    SetProperty(ref _homeImagesOnDisplay, list);
                }
                else
                {
                    SetProperty(ref _homeImagesOnDisplay, null);
                }
            }
        }

        private ObservableCollection<CCarouselImage> _carouselImages;
        public ObservableCollection<CCarouselImage> CarouselImages
        {
            get
            {
                if (_carouselImages == null)
                {
                    _carouselImages = new ObservableCollection<CCarouselImage>();
                }

                return _carouselImages;
            }

            set { SetProperty(ref _carouselImages, value); }
        }

        private bool _IsUnavailableVerson;
        public bool IsUnavailableVerson
        {
            get { return _IsUnavailableVerson; }
            set { SetProperty(ref _IsUnavailableVerson, value); }
        }

        private bool _isDisplayCustomButtonsOnHome;
        public bool IsDisplayCustomButtonsOnHome
        {
            get { return _isDisplayCustomButtonsOnHome; }
            set { SetProperty(ref _isDisplayCustomButtonsOnHome, value); }
        }


        /// <summary>
        /// Upper limit on the entries kept by UpdateHomeImages.
        /// </summary>
        private int MaxHomeImages = 50;

        public CServiceApp()
        {
        }

        /// <summary>
        /// Sets IsUnavailableVerson when the given version is lower than LowestVersion; if either
        /// string does not split into exactly three parts, the flag keeps its old value. Each part
        /// must parse as an integer.
        /// </summary>
        public void VersionChkeck(string version)
        {
            string[] currentVersion = version.Split('.');
            string[] lowestVersion = LowestVersion.Split('.');

            if (currentVersion.Count() != 3 || lowestVersion.Count() != 3)
            {
                return;
            }

            bool isOk = false;
            // Each part is zero-padded to four digits and the parts are joined, so "1.2.3" becomes
            // "000100020003" and parses to 100020003. The default "2.0.0" gives 200000000, so
            // 1.2.3 is reported as unavailable.
            string vc1 = string.Format("{0:0000}", int.Parse(currentVersion[0]));
            string vc2 = string.Format("{0:0000}", int.Parse(currentVersion[1]));
            string vc3 = string.Format("{0:0000}", int.Parse(currentVersion[2]));

            string vl1 = string.Format("{0:0000}", int.Parse(lowestVersion[0]));
            string vl2 = string.Format("{0:0000}", int.Parse(lowestVersion[1]));
            string vl3 = string.Format("{0:0000}", int.Parse(lowestVersion[2]));

            int vcNum = int.Parse(vc1 + vc2 + vc3);
            int vlNum = int.Parse(vl1 + vl2 + vl3);

            if (vcNum < vlNum)
            {
                isOk = true;
            }

            IsUnavailableVerson = isOk;
        }

        public void UpdateWithJson(AppJson json)
        {
            AppId = json.AppId;
            LowestVersion = json.LowestVersion;
            ScreenStartNumber = json.ScreenStartNumber;
            UpdateScreens(json.Screens);
            UpdateHomeImages(json.HomeImages);
            UpdateCarouselImages(json.CarouselImages);
        }

        private void UpdateScreens(List<ScreenJson> list)
        {
            // Replaces the collection with a new one, so bindings see one change for the new
            // instance and then one per added screen.
            Screens = new ObservableCollection<CScreen>();

            foreach (ScreenJson screenJson in list)
            {
                CScreen screen = new CScreen();
                screen.UpdateWithJson(screenJson);
                Screens.Add(screen);
            }
        }

        private void UpdateHomeImages(List<HomeImageJson> list)
        {
            ObservableCollection<CHomeImage> homeImages = new ObservableCollection<CHomeImage>();
            int i = 0;

            foreach (HomeImageJson json in list)
            {
                // Only the first MaxHomeImages entries are kept; a list of 60 yields 50.
                if (i >= MaxHomeImages)
                {
                    break;
                }

                CHomeImage homeImage = new CHomeImage();
                homeImage.UpdateWithJson(json);
                homeImages.Add(homeImage);
                i++;
            }

            HomeImages = homeImages;
        }

        private void UpdateCarouselImages(List<CarouselImageJson> list)
        {
            // An empty list returns early, leaving the previous CarouselImages in place rather
            // than clearing them.
            if (list.Count == 0)
            {
                return;
            }

            ObservableCollection<CCarouselImage> carouselImages = new ObservableCollection<CCarouselImage>();

            foreach (CarouselImageJson json in list)
            {
                CCarouselImage carouselImage = new CCarouselImage();
                carouselImage.UpdateWithJson(json);
                carouselImages.Add(carouselImage);
            }

            CarouselImages = carouselImages;
        }

        public void LoadImagesOnHome(ScreenType? screenType)
        {
            // All changes run on the main thread because they feed bound UI; the caller returns
            // before they happen.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The flag is set before HomeImagesOnDisplay because that setter reads it to
                // decide on the custom-buttons row.
                if (screenType == ScreenType.LorlezoHome)
                {
                    IsDisplayCustomButtonsOnHome = true;
                }
                else
                {
                    IsDisplayCustomButtonsOnHome = false;
                }

                // For the three home screen types, the displayed list is rebuilt from HomeImages.
                // For any other value, including null, existing entries release their carousel
                // images and the list is set to null.
                if (screenType == ScreenType.ServiceHome || screenType == ScreenType.LorlezoHome || screenType == ScreenType.LorrotixHome)
                {
                    HomeImagesOnDisplay = HomeImages;
                }
                else
                {
                    if (HomeImagesOnDisplay != null)
                    {
                        foreach (CHomeImage item in HomeImagesOnDisplay)
                        {
                            item.ClearCarouselImages();
                        }

                        HomeImagesOnDisplay = null;
                    }
                }
            });
        }
    }
}
