using System;
using System.Collections.Generic;
using System.Linq;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models.Requests;
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
    /// <summary>
    /// Audit job created by the shopper; properties without attributes bind by their own names. It is
    /// sent to the server as it is, as the body of the new job (AuditJobRequest).
    /// </summary>
    public class CreatedAuditJob : AuditJobRequest
    {
        public int ID { get; set; }

        public string ProfileName { get; set; }

        public string LocationName { get; set; }

        public string LocationAddress { get; set; }

        public string LocationDescription { get; set; }

        public double? LocationLatitude { get; set; }

        public double? LocationLongitude { get; set; }

        public string SchemeName { get; set; }

        public bool ReportReady { get; set; }

        public bool ExpensesReady { get; set; }

        /// <summary>
        /// The key "ProfileHisID" maps to ProfileId, which is a string here.
        /// </summary>
        [JsonProperty("ProfileHisID")]
        public string ProfileId { get; set; }

        public string SchemeID { get; set; }

        [JsonProperty("CompanyLocationID")]
        public long CompanyLocationId { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }

        public List<Guest> SelectedGuests { get; set; }

        [JsonProperty("shopperDate")]
        public string ShopperDate { get; set; }

        /// <summary>
        /// Marked obsolete; the compiler warns at each use.
        /// </summary>
        [Obsolete("This property is obsolete. Please get this from another file")]
        public AuditProfile Profile { get; set; }

        //this is used for sending back information to the server
        public List<string> imageFileNames { get; set; }

        /// <summary>
        /// Local selection state only, never serialized.
        /// </summary>
        [JsonIgnore]
        public bool Selected { get; set; }

        /// <summary>
        /// Read-only label such as "12 - Profile - Store".
        /// </summary>
        public string TitleText
        {
            get
            {
                return ID + " - " + ProfileName + " - " + LocationName;
            }
        }
        public string CreatedDate { get; set; }
    }
}
