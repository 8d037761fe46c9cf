using System;
using System.Linq;
using FenmeTra;
using Xunit;

namespace MideVo.Tests
{
    public class FenmeTraRulesTests
    {
        // The membership form (job 7) lists the prefectures by their display names, in enum order.
        [Fact]
        public void PrefecturesAreListedByDisplayNameInEnumOrder()
        {
            var names = Enum.GetValues(typeof(Pref)).Cast<Pref>().Select(p => p.DisplayName()).ToList();

            Assert.Equal("未選択", names[0]);
            Assert.Equal("北海道", names[1]);
            Assert.Equal("東京都", names[(int)Pref.Tokyo]);
        }
    }
}
