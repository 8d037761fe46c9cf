/*
 * Covers member registration, lookup, update and withdrawal on one endpoint: Add posts
 * ParameterPost, Get and Delete send ParameterGetDelete, and Edit puts ParameterPut. Each method
 * first stores its object in the base SendParameter, which all four share, then awaits CallAsync
 * with the response type for that verb. Callers fill the matching parameter object before calling;
 * the constructor only seeds defaults.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    public class CfHttpClientMember : CfHttpClient
    {
        /// <summary>
        /// ParameterPost identifies the target by ServiceBarcode and ArticleId rather than
        /// ServiceId.
        /// </summary>
        public CMemberPostParam ParameterPost { get; set; }
        /// <summary>
        /// One object for both GET and DELETE, so a ServiceId set for Get also applies to a later
        /// Delete on the same instance.
        /// </summary>
        public CMemberGetDeleteParam ParameterGetDelete { get; set; }
        /// <summary>
        /// Carries card fields (IsFromCard, CardBarcode, Pin) that ParameterPost lacks.
        /// </summary>
        public CMemberPutParam ParameterPut { get; set; }

        /// <summary>
        /// メンバー情報API
        /// </summary>
        public CfHttpClientMember() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Member;

            // Text fields default to empty strings, birth parts to -1, enums to their Unknown or
            // None members, and Field, SingleSel and MultiSel to null; RegMode starts at
            // RegByBarcode.
            ParameterPost = new CMemberPostParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion,
                RegMode = RegMode.RegByBarcode,
                ServiceBarcode = "",
                ArticleId = -1,
                LastName = "", FirstName = "",
                LastKana = "", FirstKana = "",
                Gender = Gender.Unknown,
                BirthYear = -1, BirthMonth = -1, BirthDay = -1,
                Tel = "",
                ZipCode = "",
                Pref = Pref.None,
                Addr1 = "", Addr2 = "", Addr3 = "",
                MailAddress = "",
                SpPassword = "",
                Field = null,
                SingleSel = null,
                MultiSel = null,
                Option1 = "",
                Option2 = ""
            };

            ParameterGetDelete = new CMemberGetDeleteParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1
            };

            // IsFromCard defaults to NormalUpdate, and the personal fields mirror ParameterPost's
            // defaults.
            ParameterPut = new CMemberPutParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1,
                IsFromCard = IsFromCard.NormalUpdate,
                CardBarcode = "",
                Pin = "",
                LastName = "",
                FirstName = "",
                LastKana = "",
                FirstKana = "",
                Gender = Gender.Unknown,
                BirthYear = -1,
                BirthMonth = -1,
                BirthDay = -1,
                Tel = "",
                ZipCode = "",
                Pref = Pref.None,
                Addr1 = "", Addr2 = "", Addr3 = "",
                MailAddress = "",
                SpPassword = "",
                Field = null,
                SingleSel = null,
                MultiSel = null
            };
        }

        /// <summary>
        /// 会員登録を行う
        /// </summary>
        /// <returns>The add.</returns>
        public async Task<object> Add()
        {
            this.SendParameter = ParameterPost;

            return await this.CallAsync<CMemberPostRes>(CfHttpClient.RequestType.Post).ConfigureAwait(false);
        }

        /// <summary>
        /// 会員退会を行う
        /// </summary>
        /// <returns>The delete.</returns>
        public async Task<object> Delete()
        {
            this.SendParameter = ParameterGetDelete;

            // Delete reads an ApiOKRes, while the other three read member-specific response types.
            return await this.CallAsync<ApiOKRes>(CfHttpClient.RequestType.Delete).ConfigureAwait(false);
        }

        /// <summary>
        /// メンバー情報を取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            this.SendParameter = ParameterGetDelete;

            return await this.CallAsync<CMemberGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }

        /// <summary>
        /// 会員情報更新を行う
        /// </summary>
        /// <returns>The edit.</returns>
        public async Task<object> Edit()
        {
            this.SendParameter = ParameterPut;

            return await this.CallAsync<CMemberPutRes>(CfHttpClient.RequestType.Put).ConfigureAwait(false);
        }
    }
}
