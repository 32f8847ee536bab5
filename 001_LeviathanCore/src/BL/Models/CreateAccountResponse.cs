/*
 * Models a signup reply: a Success flag, the new user's id under "data", and messages grouped by
 * key under "message". GetMessagesToast flattens those messages into one toast text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Leviathan.Core.BL.Managers;

namespace Leviathan.Core.BL.Models
{
    public class SignupResponse
    {
        public bool Success { get; set; }

        [JsonProperty("data")]
        public SignupResponseData Data { get; set; }

       

        [JsonProperty("message")]
        public Dictionary<string, List<string>> Messages { get; set; }

        /// <summary>
        /// Collects every non-empty message across all keys in dictionary order. If none remain, it
        /// returns the profile or register failure string from StringManager, chosen by isProfile.
        /// </summary>
        public string GetMessagesToast(bool isProfile = false)
        {
            var messageList = new List<string>();

            if (Messages != null)
            {
                foreach (var authList in Messages)
                {
                    foreach (var message in authList.Value)
                    {
                        if (!String.IsNullOrEmpty(message))
                        {
                            messageList.Add(message);
                        }
                    }
                }
            }

            var returnString = "";
            if (messageList.Count > 0)
            {
                // Each message gets its own line, so {"email":["Taken"],"pw":["Too short"]} gives
                // "Taken\nToo short\n", with a trailing line break.
                returnString = messageList.Aggregate(new StringBuilder(),
                    (sb, a) => sb.AppendLine(string.Join(",", a)),
                    sb => sb.ToString());
            }
            else
            {
                returnString = isProfile ? StringManager.Profile_Default_Failed_Toast : StringManager.RegisterFailToast;
            }
            return returnString;
        }
    }

    public class SignupResponseData
    {

        /// <summary>
        /// Id of the created user, read from the REUserID key inside data.
        /// </summary>
        [JsonProperty("REUserID")]
        public string UserID { get; set; }
     
    }
}
