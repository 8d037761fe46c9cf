/*
 * Bindable model for one playlist tab. Title, PlaylistId and PlayListItems feed the tab's view,
 * Width sizes the tab column and IsSelected marks the current tab. UpdateWithJson fills it from a
 * playlist record, and the videos are then loaded separately through PlayListItems.
 */
using FenmeTra;
using Prism.Mvvm;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// One playlist tab of the channel, holding the videos of that playlist.
    /// </summary>
    public class CYouTubeChannel : BindableBase, ICYouTubeChannel
    {
        private string _title = "";
        public string Title { get { return _title; } set { SetProperty(ref _title, value); } }
        private string _playlistId = "";
        public string PlaylistId { get { return _playlistId; } set { SetProperty(ref _playlistId, value); } }
        private CYouTubePlayListItems _playListItems = new CYouTubePlayListItems();
        public CYouTubePlayListItems PlayListItems { get { return _playListItems; } set { SetProperty(ref _playListItems, value); } }
        // タブの幅
        private GridLength _width = GridLength.Star;
        public GridLength Width { get { return _width; } set { SetProperty(ref _width, value); } }
        private bool _isSelected;
        public bool IsSelected { get { return _isSelected; } set { SetProperty(ref _isSelected, value); } }

        public CYouTubeChannel()
        {
        }

        // 再生リストのレコードで更新
        public void UpdateWithJson(CYouTubePlaylist json)
        {
            this.Title = json.snippet.title;
            this.PlaylistId = json.id;
            // Creates a fresh, empty PlayListItems with no LastApiConnentionTime. Earlier videos
            // are dropped, and the reload guard does not skip the next first-page load of this
            // tab.
            this.PlayListItems = new CYouTubePlayListItems() { PlaylistId = json.id };
        }
    }
}
