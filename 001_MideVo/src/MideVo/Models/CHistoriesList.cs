using MideVo.Utilities;
using FenmeTra;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MideVo.Models
{
    /// <summary>
    /// The point history of the selected service, newest first as the server sends it.
    /// </summary>
    public class CHistoriesList : BindableBase, ICHistoriesList
    {
        // 1回の取得件数
        private const int HistoriesCount = 100;

        private List<CHistories> _items = new List<CHistories>();
        public List<CHistories> Items { get { return _items; } set { SetProperty(ref _items, value); } }

        public CHistoriesList()
        {
        }

        /// <summary>
        /// 履歴取得 (GET /c/Histories/): the newest HistoriesCount records. Items is replaced as a
        /// whole, so a bound list sees the change.
        /// </summary>
        public async Task<Result> GetHistoriesAsync(int serviceId)
        {
            var http = new CfHttpClientHistories();
            http.Parameter.ServiceId = serviceId;
            http.Parameter.StartPos = 0;
            http.Parameter.Count = HistoriesCount;
            var res = await http.Get().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            var items = new List<CHistories>();
            foreach (CHistoriesGetRes json in (List<CHistoriesGetRes>)res)
            {
                var histories = new CHistories();
                histories.UpdateWithJson(json);
                items.Add(histories);
            }
            Items = items;
            return Result.Success;
        }
    }
}
