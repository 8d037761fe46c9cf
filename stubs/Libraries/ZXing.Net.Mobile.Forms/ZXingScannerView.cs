// Stands in for ZXing.Net.Mobile.Forms: ZXingScannerView, only the members MideVo uses. The camera is the
// host's: it hands the view what the camera reads (a ZXing.Result of ZXing.Net) through RaiseScanResult.
using System.Windows.Input;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(Result result);

    /// <summary>
    /// バーコードを読むカメラのビュー
    /// </summary>
    public class ZXingScannerView : View
    {
        public static readonly BindableProperty IsScanningProperty = BindableProperty.Create(
            nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty IsAnalyzingProperty = BindableProperty.Create(
            nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

        public static readonly BindableProperty ResultProperty = BindableProperty.Create(
            nameof(Result), typeof(Result), typeof(ZXingScannerView), null);

        public static readonly BindableProperty ScanResultCommandProperty = BindableProperty.Create(
            nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView), null);

        /// <summary>
        /// カメラが動いているか
        /// </summary>
        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        /// <summary>
        /// 読んだものを解析するか（false の間は読んでも知らせない）
        /// </summary>
        public bool IsAnalyzing
        {
            get => (bool)GetValue(IsAnalyzingProperty);
            set => SetValue(IsAnalyzingProperty, value);
        }

        public Result Result
        {
            get => (Result)GetValue(ResultProperty);
            set => SetValue(ResultProperty, value);
        }

        public ICommand ScanResultCommand
        {
            get => (ICommand)GetValue(ScanResultCommandProperty);
            set => SetValue(ScanResultCommandProperty, value);
        }

        public event ScanResultDelegate OnScanResult;

        /// <summary>
        /// カメラが読んだ結果（ホストから）。スキャン中かつ解析中のときだけ知らせる。
        /// </summary>
        public void RaiseScanResult(Result result)
        {
            // This stub drops a result unless both IsScanning and IsAnalyzing are true; in
            // ZXing.Net.Mobile.Forms that gating sits in the platform renderer, and
            // RaiseScanResult itself passes every result on.
            if (!IsScanning || !IsAnalyzing)
            {
                return;
            }
            Result = result;
            OnScanResult?.Invoke(result);
            if (ScanResultCommand != null && ScanResultCommand.CanExecute(result))
            {
                ScanResultCommand.Execute(result);
            }
        }
    }
}
