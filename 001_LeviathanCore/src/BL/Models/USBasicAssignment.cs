/*
 * Flat assignment record used as the basicAssignment half of UsAssignmentAnswers. It holds ids,
 * shopper contact data, questionnaire and wave settings, site address lines, project and phase
 * info, fee and purchase amounts, the shop time window, posting timestamps, receipts and display
 * strings. There are no JsonProperty attributes, so keys match member names, and Json.NET matches
 * them without regard to case when reading. Nothing is computed; every member is a plain
 * auto-property.
 */
using System;

namespace Leviathan.Core.BL.Models
{
    public class UsBasicAssignment
    {
        /// <summary>
        /// Ids here and below are 64-bit; a key missing from the input leaves the member at zero.
        /// </summary>
        public long assignmentId { get; set; }

        public string assignmentNumber { get; set; }

        /// <summary>
        /// A non-nullable DateTime: a missing key leaves default(DateTime), and a JSON null cannot
        /// be stored in it, so Json.NET fails the read.
        /// </summary>
        public DateTime actualShopDate { get; set; }

        public long questionnaireId { get; set; }

        public long clientId { get; set; }

        public string clientName { get; set; }

        public long companyId { get; set; }

        public long shopperId { get; set; }

        /// <summary>
        /// Shopper name and contact fields, all strings with no validation or formatting here.
        /// </summary>
        public string firstName { get; set; }

        public string middleInitial { get; set; }

        public string lastName { get; set; }

        public string socialSecurityNumber { get; set; }

        public string phone { get; set; }

        public string workPhone { get; set; }

        public string workExt { get; set; }

        public string email { get; set; }

        /// <summary>
        /// Questionnaire and form settings; enableShortForm and the other bools read as false when
        /// their key is absent.
        /// </summary>
        public string questionnaireName { get; set; }

        public string waveTable { get; set; }

        public string webXPressMode { get; set; }

        public long questionnaireEditVersion { get; set; }

        public bool enableShortForm { get; set; }

        public string defaultFormView { get; set; }

        public long assignmentStatusId { get; set; }

        public string assignmentStatus { get; set; }

        /// <summary>
        /// Shop and site fields start here; the six address lines and the two display lines are
        /// separate strings, and nothing here joins them.
        /// </summary>
        public long shopId { get; set; }

        public long shopStatusId { get; set; }

        public string siteName { get; set; }

        public string addressLine1 { get; set; }

        public string addressLine2 { get; set; }

        public string addressLine3 { get; set; }

        public string addressLine4 { get; set; }

        public string addressLine5 { get; set; }

        public string addressLine6 { get; set; }

        public long countryId { get; set; }

        public string countryName { get; set; }

        public string landmarks { get; set; }

        public string sitePhoneNumber { get; set; }

        public long siteId { get; set; }

        public string clientSiteNumber { get; set; }

        public string shopStatus { get; set; }

        /// <summary>
        /// Project and phase data; phaseStart and phaseEnd follow the same DateTime rule as
        /// actualShopDate.
        /// </summary>
        public string projectNumber { get; set; }

        public string projectName { get; set; }

        public string phaseName { get; set; }

        public DateTime phaseStart { get; set; }

        public DateTime phaseEnd { get; set; }

        public long phaseId { get; set; }

        public bool allowWebFCFollowup { get; set; }

        public string phaseStatus { get; set; }

        public long projectId { get; set; }

        public long groupId { get; set; }

        public long assignmentSourceTypeId { get; set; }

        public string assignmentSourceType { get; set; }

        /// <summary>
        /// Money amounts here and in the group fields are doubles, with no rounding or currency
        /// handling in this class.
        /// </summary>
        public double assignmentMileageFeeProjected { get; set; }

        public double assignmentShopFeeStandard { get; set; }

        public double assignmentShopFeeAgreedToTotal { get; set; }

        public double assignmentClientFeeActual { get; set; }

        public double assignmentSpecialFees { get; set; }

        public double assignmentExpenses { get; set; }

        public double assignmentFeeAdvance { get; set; }

        public double assignmentActualShopFee { get; set; }

        public double assignmentPurchase1 { get; set; }

        public double assignmentPurchase2 { get; set; }

        public double assignmentPurchase3 { get; set; }

        public double groupPurchase1Fees { get; set; }

        public double groupPurchase2Fees { get; set; }

        public double groupPurchase3Fees { get; set; }

        public double groupShopperFees { get; set; }

        public double groupMaxShopperFees { get; set; }

        public double groupMaxTravelFees { get; set; }

        public double groupExpenseFees { get; set; }

        public string scenarioCode1 { get; set; }

        public string scenarioCode2 { get; set; }

        public string scenarioCode3 { get; set; }

        public string mealCode { get; set; }

        /// <summary>
        /// shopTimeBegin and shopTimeEnd are integers while shopTimeDesc holds a text form; no
        /// conversion between them happens here.
        /// </summary>
        public long shopTimeBegin { get; set; }

        public long shopTimeEnd { get; set; }

        public DateTime shopDateStart { get; set; }

        public DateTime shopDateEnd { get; set; }

        public string shopTimeDesc { get; set; }

        public DateTime willDoDate { get; set; }

        public double totalScore { get; set; }

        /// <summary>
        /// Posting timestamps; each is a non-nullable DateTime, so an absent value shows up only as
        /// default(DateTime).
        /// </summary>
        public DateTime clientEmailPosted { get; set; }

        public DateTime clientFTPPosted { get; set; }

        public DateTime clientFTPDeletePosted { get; set; }

        public string groupName { get; set; }

        public long reportCodeId { get; set; }

        public string addressDisplay1 { get; set; }

        public string addressDisplay2 { get; set; }

        /// <summary>
        /// hasReceipt is a string rather than a bool, and the three receipt fields are strings as
        /// well.
        /// </summary>
        public string hasReceipt { get; set; }

        public string receipt1 { get; set; }

        public string receipt2 { get; set; }

        public string receipt3 { get; set; }

        /// <summary>
        /// Service location strings and portal flags; the force flags read as false when missing.
        /// </summary>
        public string xP2InteropWebServiceLocation { get; set; }

        public string pdfServerLocation { get; set; }

        public bool forcePortalReview { get; set; }

        public bool forcePortalSpellCheck { get; set; }

        public bool forcePDFPregenerate { get; set; }

        public DateTime lastEventDate { get; set; }

        public DateTime lastContactDate { get; set; }

        public string groupPurchase1Description { get; set; }

        public string groupPurchase2Description { get; set; }

        public string groupPurchase3Description { get; set; }

        public string strShopTimeMessage { get; set; }

        public bool validShopperAddress { get; set; }

        public string multimediaLink { get; set; }

        public string multimediaText { get; set; }

        public bool useMultimediaPage { get; set; }

        public string city { get; set; }

        public string state { get; set; }

        public string zip { get; set; }

        /// <summary>
        /// Site coordinates are 64-bit integers, unlike the double coordinates in CompanyLocation.
        /// </summary>
        public long siteXCoordinate { get; set; }

        public long siteYCoordinate { get; set; }

        public bool validSiteAddress { get; set; }

        /// <summary>
        /// Display strings kept beside the structured address fields; none are derived from them
        /// here.
        /// </summary>
        public string shopperName { get; set; }

        public string siteAddress { get; set; }

        public string address { get; set; }
    }
}
