/*
 * Lets the user pick one of four sizes on the karte held in DataManager.TemporaryKarte. Navigation
 * passes a "target" parameter ("sizeA" to "sizeD"). OnNavigatedTo uses it to set the page and
 * column titles, choose the bra, panties or girdle size table, and build the rows with the current
 * value marked. When a row is tapped, CItemSelected writes the chosen size into the matching field
 * of that same karte object and navigates back, so the calling page sees the change through
 * DataManager. Target must be set by OnNavigatedTo before the command fires.
 */
using System.Collections.Generic;
using MideVo.Models;
using MideVo.Utilities;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace MideVo.ViewModels
{
    // <summary>
    // カルテのサイズ選択ページの ViewModel です。選んだサイズは DataManager.TemporaryKarte に入れます。
    // </summary>
    public class LorlezoKarteSelectPageViewModel : ViewModelBase
    {
        // <summary>
        // 選択するサイズ（"sizeA" 〜 "sizeD"）
        // </summary>
        private string Target { get; set; }

        /// <summary>
        /// Column headers for the size table; OnNavigatedTo resets all three on every navigation,
        /// so values from an earlier target never carry over.
        /// </summary>
        private string _title0 = "";
        public string Title0
        {
            get { return _title0; }
            set { SetProperty(ref _title0, value); }
        }

        private string _title1 = "";
        public string Title1
        {
            get { return _title1; }
            set { SetProperty(ref _title1, value); }
        }

        private string _title2 = "";
        public string Title2
        {
            get { return _title2; }
            set { SetProperty(ref _title2, value); }
        }

        /// <summary>
        /// OnNavigatedTo replaces this list with a new instance rather than filling it, so
        /// SetProperty sees a different reference and raises the change notification.
        /// </summary>
        private List<CLorlezoKarteSelectionItem> _selectionItems = new List<CLorlezoKarteSelectionItem>();
        public List<CLorlezoKarteSelectionItem> SelectionItems
        {
            get { return _selectionItems; }
            set { SetProperty(ref _selectionItems, value); }
        }

        /// <summary>
        /// Receives the size string of the tapped row and passes it straight to CItemSelected.
        /// </summary>
        public DelegateCommand<string> CommandItemSelected { get; private set; }

        public LorlezoKarteSelectPageViewModel(INavigationService navigationService
                              , IPageDialogService pageDialogService
                              , IPlatformService platformService
                              , IDataManager dataManager
                              , IGoogleAnalytics googleAnalytics
        ) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            // Left blank here; the real title is chosen from Target when the page is navigated to.
            this.Title = "";
            this.CommandItemSelected = new DelegateCommand<string>(CItemSelected);
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Without "target" the method returns early, leaving Target, the titles and the rows
            // as they were; if Target was never set, a later selection matches no case in
            // CItemSelected and only navigates back.
            if (!parameters.ContainsKey("target"))
            {
                return;
            }
            Target = (string)parameters["target"];

            var karte = DataManager.TemporaryKarte;
            // The bra table and the first header set are the defaults used by sizeA and sizeB;
            // sizeC and sizeD replace both the second and third headers and the table.
            List<string[]> sizeList = karte.SizeListBra;
            string selectedSize = "";
            Title0 = "サイズ";
            Title1 = "トップ";
            Title2 = "アンダー";
            // A Target outside the four cases leaves Title unchanged, keeps the bra table and
            // leaves selectedSize as "", so only a row whose size is "" would be marked.
            switch (Target)
            {
                case "sizeA":
                    Title = "採寸サイズ";
                    selectedSize = karte.SizeA;
                    break;
                case "sizeB":
                    Title = "試着サイズ";
                    selectedSize = karte.SizeB;
                    break;
                case "sizeC":
                    Title = "ショーツサイズ";
                    Title1 = "ウエスト";
                    Title2 = "ヒップ";
                    sizeList = karte.SizeListPanties;
                    selectedSize = karte.SizeC;
                    break;
                case "sizeD":
                    Title = "ガードルサイズ";
                    Title1 = "ウエスト";
                    Title2 = "ヒップ";
                    sizeList = karte.SizeListGirdle;
                    selectedSize = karte.SizeD;
                    break;
            }

            var items = new List<CLorlezoKarteSelectionItem>();
            // Each table entry is read by index 0, 1 and 2 (size, then two info columns), so every
            // entry must hold at least three strings.
            for (int i = 0; i < sizeList.Count; i++)
            {
                var item = new CLorlezoKarteSelectionItem();
                item.Size = sizeList[i][0];
                item.Info0 = sizeList[i][1];
                item.Info1 = sizeList[i][2];
                // Marking uses string equality: no row is marked when the stored size is not in
                // the table, and every row with an equal size is marked.
                item.IsSelected = (item.Size == selectedSize);
                items.Add(item);
            }
            SelectionItems = items;
        }

        // <summary>
        // 選んだサイズをカルテに入れて、カルテページに戻ります。
        // </summary>
        private void CItemSelected(string size)
        {
            var karte = DataManager.TemporaryKarte;
            // Writes only the field for the same Target that OnNavigatedTo loaded; the karte is
            // the shared DataManager instance, so nothing is saved here.
            switch (Target)
            {
                case "sizeA":
                    karte.SizeA = size;
                    break;
                case "sizeB":
                    karte.SizeB = size;
                    break;
                case "sizeC":
                    karte.SizeC = size;
                    break;
                case "sizeD":
                    karte.SizeD = size;
                    break;
            }
            // Returns to the karte page only when the base back command allows it; otherwise the
            // value is stored and the page stays open.
            if (CommandBackNavigation.CanExecute())
            {
                CommandBackNavigation.Execute();
            }
        }
    }
}
