/*
 * GetTimestamp builds a query string from a question mark, seven zeros and the current local tick
 * count, so the string changes as time passes.
 */
using System;
using UnityEngine;

namespace Spoke.RemoteConfig
{
    /// <summary>
    /// url生成補助
    /// </summary>
    public class URL
    {
        /// <summary>
        /// タイムスタンプ取得（適当
        /// </summary>
        protected static string GetTimestamp()
        {
            return "?0000000" + System.DateTime.Now.Ticks.ToString();
        }
    }
}
