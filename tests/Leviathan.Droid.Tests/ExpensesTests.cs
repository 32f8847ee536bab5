/*
 * Tests filing expenses for a shopper's active job and for an auditor's created job. The shopper's
 * result is checked on the server, while the auditor's result is checked by reopening the form on
 * the device. Dispose puts the seeded jobs back after each test.
 */
using Leviathan.Server;
using Xunit;

/// <summary>Filing a job's expenses, as a shopper from the active job screen and as an auditor from the audit job's details; each test puts the seed's jobs back.</summary>
public class ExpensesTests : IDisposable
{
    /// <summary>
    /// The server the device talks to, used here to read the filed expenses back.
    /// </summary>
    static LeviathanServer Server => Phone.State;

    public void Dispose() => Phone.ResetJobs();

    [Fact]
    public void ShopperFilesExpensesWithAPictureAndASignature()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        // The visit has to be confirmed and its dialog answered before the expenses button is
        // used.
        device.Do("row active_jobs_listview 0", "tap Yes, I have visited the location", "tap visitDatesRadioGroup/Dec 10 2026", "tap visitDateButton", "dialog 0", "tap expensesButton");
        var screen = device.Do("tap Sign", "sign file_expenses_signature_pad", "tap signature_input_done", "type #158 Signed at the till", "tap tn_upload_upload_button");
        Assert.Contains("tn_upload_success_comments TextView \"Signed at the till\"", screen);
        screen = device.Do("type #150 12.50", "type #151 10", "type #152 05", "type #153 11", "type #154 30", "tap file_expense_file_button");
        // Filing without the receipt picture is refused with this dialog, and the form stays open.
        Assert.Contains("dialog \"Image not submitted!\"", screen);
        device.Do("dialog 0", "tap Select Image", "menu camera_action", "snap", "type #157 Till receipt", "tap tn_upload_upload_button");
        screen = device.Run("tap file_expense_file_button");
        Assert.StartsWith("== ActiveJobDetailActivity", screen);
        Assert.Contains("toast: You have successfully filed your expenses.", screen);
        Assert.Contains("expensesButton Button \"Review Expenses\"", screen);
        // Row 0 of the active list is job 1003, so its filed data is looked up on the server under
        // that id.
        var job = Server.S.Jobs.Find(r => r.Info.JobId == "1003");
        // The typed "12.50" is stored as "12.5".
        Assert.Equal("12.5", job.Expenses["amount"]);
        Assert.Equal("Till receipt", job.Photos["1"].Comments);
        // The picture and the signature are stored under different keys, "1" and "15", each with
        // its own comment.
        Assert.Equal("Signed at the till", job.Photos["15"].Comments);
    }

    [Fact]
    public void AuditorsExpensesAreKeptAndMarkTheJobReady()
    {
        using var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn", "tap createJobButton",
            "row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "tap create_job_submit_button");
        // The auditor opens the expenses form from the details screen of the job just created.
        var screen = device.Run("tap expensesButton");
        Assert.StartsWith("== FileExpensesActivity", screen);
        Assert.Contains("generic_col_pic_action_button Button \"Select Image\"", screen);
        // Filing with a required field still empty shows this dialog instead of filing.
        Assert.Contains("dialog \"Unanswered fields!\": \"Not all the required fields are filled. Please fill them in and try again.\"", device.Run("tap file_expense_file_button"));
        screen = device.Do("dialog 0", "type #150 12.50", "tap file_expense_file_button");
        Assert.StartsWith("== AuditJobDetailActivity", screen);
        Assert.Contains("toast: You have successfully filed your expenses.", screen);
        Assert.Contains("expensesButton Button \"Review Expenses\"", screen);
        // Reopening the form shows the saved amount, normalised to "12.5".
        Assert.Contains("#150 EditText \"12.5\"", device.Run("tap expensesButton"));
    }
}
