using Xunit;

public class ExpensesTests
{
    [Fact]
    public void AuditorsExpensesAreKeptAndMarkTheJobReady()
    {
        using var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn", "tap createJobButton",
            "row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "tap create_job_submit_button");
        var screen = device.Run("tap expensesButton");
        Assert.StartsWith("== FileExpensesActivity", screen);
        Assert.Contains("generic_col_pic_action_button Button \"Select Image\"", screen);
        Assert.Contains("dialog \"Unanswered fields!\": \"Not all the required fields are filled. Please fill them in and try again.\"", device.Run("tap file_expense_file_button"));
        screen = device.Do("dialog 0", "type #150 12.50", "tap file_expense_file_button");
        Assert.StartsWith("== AuditJobDetailActivity", screen);
        Assert.Contains("toast: You have successfully filed your expenses.", screen);
        Assert.Contains("expensesButton Button \"Review Expenses\"", screen);
        Assert.Contains("#150 EditText \"12.5\"", device.Run("tap expensesButton"));
    }
}
