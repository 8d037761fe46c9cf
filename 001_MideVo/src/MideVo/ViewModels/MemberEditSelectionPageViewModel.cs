/*
 * Backs a choice screen for one member-profile question with up to ten options. OnNavigatedTo
 * picks the CSchema at index fieldTarget from DataManager.TemporaryService.Member, takes over its
 * Answers list, builds the check icons and hides the rows whose choice text is empty. A tap adds
 * or removes a 0-based option index. For Gender and A01–A10 only one answer is kept, and the page
 * goes back 500 ms after a choice is made; other targets allow several answers.
 */
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Collections.Generic;
using Xamarin.Forms;
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;

namespace MideVo.ViewModels
{
    public class MemberEditSelectionPageViewModel : ViewModelBase
    {
        public CSchema Schema
        {
            get { return _schema; }
            set { SetProperty(ref _schema, value); }
        }
        /// <summary>
        /// After navigation this is the same list instance as Schema.Answers, so the Add, Remove
        /// and Clear calls in CTapSelectItem change the schema's list directly.
        /// </summary>
        public List<int> Answers
        {
            get { return _answers; }
            set { SetProperty(ref _answers, value); }
        }
        List<int> _answers = new List<int>();

        /// <summary>
        /// Holds row numbers 1 to 10, where 0 hides a row. For example, if only Choice3 is empty,
        /// the list becomes [1,2,0,4,5,6,7,8,9,10].
        /// </summary>
        public List<int> GridRows
        {
            get { return _gridRows; }
            set { SetProperty(ref _gridRows, value); }
        }
        List<int> _gridRows = new List<int>();

        /// <summary>
        /// Starts as ten empty image sources, built from strings by ImageSource's implicit
        /// conversion, until UpdateCheckMarks runs.
        /// </summary>
        public List<ImageSource> CheckMarks
        {
            get { return _checkMarks; }
            set { SetProperty(ref _checkMarks, value); }
        }
        private List<ImageSource> _checkMarks = new List<ImageSource>();

        public DelegateCommand<string> CommandTapSelectItem { get; private set; }
        private CSchema _schema;
        /// <summary>
        /// Guards against overlapping taps: it is cleared at the start of a tap and set again when
        /// the tap has been handled.
        /// </summary>
        private bool CanTapItem { get; set; } = true;

        public MemberEditSelectionPageViewModel(INavigationService navigationService,
            IPageDialogService pageDialogService,
            IPlatformService platformService,
            IDataManager dataManager,
            IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            Title = "単一選択 or 複数選択";
            DataManager.forDebug("ViewMode [MemberEditSelectionPageViewModel] コンストラクタ");

            // 行番号
            for (int i = 0; i < 10; i++)
            {
                GridRows.Add(i + 1);
            }

            // チェックアイコン
            for (int i = 0; i < 10; i++)
            {
                CheckMarks.Add("");
            }

            CommandTapSelectItem = new DelegateCommand<string>(CTapSelectItem);
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("serviceId") && parameters.ContainsKey("fieldTarget"))
            {
                // Both values arrive as strings and go through int.Parse, so a non-numeric value
                // throws. fieldTarget is used directly as an index into Schemas.
                int serviceId = int.Parse((string)parameters["serviceId"]);
                int fieldTarget = int.Parse((string)parameters["fieldTarget"]);

                Schema = DataManager.TemporaryService.Member.Schemas[fieldTarget];
                // Answers must hold the current selection before UpdateCheckMarks runs, because
                // the icons are built from it.
                Answers = Schema.Answers;
                UpdateCheckMarks();

                // 空欄行を非表示
                List<int> rows = new List<int>();
                for (int i = 0; i < 10; i++)
                {
                    rows.Add(i + 1);
                }
                if (string.IsNullOrEmpty(Schema.Choice1)) { rows[0] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice2)) { rows[1] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice3)) { rows[2] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice4)) { rows[3] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice5)) { rows[4] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice6)) { rows[5] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice7)) { rows[6] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice8)) { rows[7] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice9)) { rows[8] = 0; }
                if (string.IsNullOrEmpty(Schema.Choice10)) { rows[9] = 0; }
                GridRows = rows;
            }
        }

        /// <summary>
        /// Builds a fresh list each time, so the setter receives a new reference and raises a
        /// change notification. Indexes of 10 or more get no icon.
        /// </summary>
        private void UpdateCheckMarks()
        {
            List<ImageSource> checkMarks = new List<ImageSource>();

            // 未チェック状態に初期化
            for (int i = 0; i < 10; i++)
            {
                checkMarks.Add("checkmark0.png");
            }

            // チェックした番号のアイコンを有効に
            foreach (int index in Answers)
            {
                if (index < 10)
                {
                    checkMarks[index] = "checkmark1.png";
                }
            }

            for (int i = 0; i < 10; i++)
            {
                if (CheckMarks != checkMarks)
                {
                    CheckMarks = checkMarks;
                }
            }
        }

        /// <summary>
        /// 選択肢をタップ
        /// </summary>
        /// <param name="p"></param>
        private async void CTapSelectItem(string p)
        {
            // A tap that arrives while an earlier one is still being handled is dropped.
            if (CanTapItem)
            {
                CanTapItem = false;
            }
            else
            {
                return;
            }
            // An empty command parameter releases the guard and changes nothing.
            if (string.IsNullOrEmpty(p))
            {
                CanTapItem = true;
                return;
            }

            // The parameter is the 0-based option index, so "2" stands for the third choice.
            int index = int.Parse(p);
            int count = Answers.Count;

            // チェックが外れているかいなか
            bool alreadyChecked = false;
            // If the index is already in the list, one matching entry is removed, which means
            // tapping a checked option unchecks it.
            for (int i = count - 1; i >= 0; i--)
            {
                if (Answers[i] == index)
                {
                    alreadyChecked = true;
                    Answers.RemoveAt(i);
                    break;
                }
            }

            if (!alreadyChecked)
            {
                // Single-choice targets clear the list before adding, so at most one answer is
                // kept. For example, with Answers [1], tapping "3" gives [3].
                switch (Schema.FieldTarget)
                {
                    case FieldTarget.Gender:
                    case FieldTarget.A01:
                    case FieldTarget.A02:
                    case FieldTarget.A03:
                    case FieldTarget.A04:
                    case FieldTarget.A05:
                    case FieldTarget.A06:
                    case FieldTarget.A07:
                    case FieldTarget.A08:
                    case FieldTarget.A09:
                    case FieldTarget.A10:
                        Answers.Clear();
                        break;
                }

                Answers.Add(index);
            }

            // Writes the list back and rebuilds the schema's answer text before the icons are
            // refreshed.
            Schema.Answers = Answers;
            Schema.UpdateAnswerstext();
            UpdateCheckMarks();

            // 単一選択
            bool doClose = false;
            // Only single-choice targets close, and only when an answer is now selected.
            // Unchecking the only answer leaves the page open and releases the guard.
            switch (Schema.FieldTarget)
            {
                case FieldTarget.Gender:
                case FieldTarget.A01:
                case FieldTarget.A02:
                case FieldTarget.A03:
                case FieldTarget.A04:
                case FieldTarget.A05:
                case FieldTarget.A06:
                case FieldTarget.A07:
                case FieldTarget.A08:
                case FieldTarget.A09:
                case FieldTarget.A10:
                    if (Answers.Count > 0)
                    {
                        doClose = true;
                    }
                    break;
            }

            // 単一選択のときに終了
            if (doClose)
            {
                // The guard stays cleared on this path, so further taps are ignored while the page
                // goes back.
                await CloseAfterWaiting();
            }
            else
            {
                CanTapItem = true;
            }
        }

        /// <summary>
        /// Checks CommandBackNavigation first, then waits 500 ms and runs it on the main thread. It
        /// returns at once if the command cannot run.
        /// </summary>
        private async Task CloseAfterWaiting()
        {
            if (!CommandBackNavigation.CanExecute())
            {
                return;
            }

            await Task.Delay(500);
            Device.BeginInvokeOnMainThread(() =>
            {
                CommandBackNavigation.Execute();
            });

        }
    }
}
