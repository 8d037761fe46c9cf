/*
 * Holds one point type's id, name, expiry kind, main-point flag and current balance for data
 * binding. Each setter goes through SetProperty, so bound views are told when a value changes.
 */
using System.Collections.Generic;
using Prism.Mvvm;
using Xamarin.Forms;
using FenmeTra;
using MideVo.Utilities;

// ポイント種別のデータクラス

namespace MideVo.Models
{
    public class CPointType : BindableBase, ICPointType
    {
        // 保有MYポイント種別ID
        private int _pointTypeId;
        public int PointTypeId
        {
            get { return _pointTypeId; }
            set { SetProperty(ref _pointTypeId, value); }
        }
        // ポイント名
        private string _pointName;
        public string PointName
        {
            get { return _pointName; }
            set { SetProperty(ref _pointName, value); }
        }
        // 有効期限
        private ExpireType _expireType;
        public ExpireType ExpireType
        {
            get { return _expireType; }
            set { SetProperty(ref _expireType, value); }
        }
        // メインポイントかどうか
        private IsMainPoint _isMainPoint;
        public IsMainPoint IsMainPoint
        {
            get { return _isMainPoint; }
            set { SetProperty(ref _isMainPoint, value); }
        }
        // 現在保有数
        private int _balance;
        public int Balance
        {
            get { return _balance; }
            set { SetProperty(ref _balance, value); }
        }
        /// <summary>
        /// Assigning a new list raises a change notification. Adding to or removing from the
        /// existing List does not, since List has no change events.
        /// </summary>
        private List<CBalance> _balances;
        public List<CBalance> Balances
        {
            get { return _balances; }
            set { SetProperty(ref _balances, value); }
        }
    }
}
