/*
 * Returns a Pref value's Display attribute name, or its identifier when none is set.
 */
using System;
namespace FenmeTra
{
    internal static class PrefExt
    {
        /// <summary>
        /// 項目の「属性：Display」にセットした名称を返す
        /// </summary>
        /// <returns>The name.</returns>
        /// <param name="value">Value.</param>
        public static String DisplayName(this Pref value)
        {
            // DisplayAttribute is fully qualified because this file imports only System; the
            // member name from ToString selects the field.
            var DisplayAttribute = value.GetType().GetField(value.ToString())
                      .GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false)
                      as System.ComponentModel.DataAnnotations.DisplayAttribute[];

            if (DisplayAttribute?.Length > 0)
            {
                return DisplayAttribute[0].Name;
            }

            return value.ToString();
        }
    }
}
