/*
 * Checks the app's resources against its source code. The layout test reads every C# file of the
 * app, inflates each layout a file names and checks that every FindViewById lookup finds its id
 * with the expected type. The language test checks German and English texts. The constructor
 * starts the application again for each test.
 */
using System.Text.RegularExpressions;
using Android.Views;
using Leviathan.Core.BL.Managers;
using Leviathan.Droid;
using Xunit;

[Collection("app")]
public class ResourcesTests
{
    /// <summary>
    /// The app's sources are found by walking up from the test's output folder.
    /// </summary>
    private static readonly string Sources = Path.Combine(AppContext.BaseDirectory, "../../../../../002_LeviathanDroid/src");

    public ResourcesTests() => AppRulesTests.StartApplication();

    /// <summary>
    /// A dotted name is looked up as a full type name, and a bare name matches the first View
    /// subtype with that simple name. Null means the type is unknown, and the check then accepts
    /// any view type.
    /// </summary>
    private static Type ViewType(string name) => name.Contains('.')
        ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
        : AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(View).IsAssignableFrom(t));

    /// <summary>
    /// Flattens a view and all its descendants in pre-order.
    /// </summary>
    private static IEnumerable<View> Tree(View view) =>
        new[] { view }.Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Tree(group.GetChildAt(i))) : Enumerable.Empty<View>());

    /// <summary>
    /// Each file's lookups must find their id, with the type they cast to, in the layouts that the file
    /// or a class it names (a fragment, an adapter) inflates.
    /// </summary>
    [Fact]
    public void EveryLayoutInflatesAndHoldsTheIdsItsCodeLooksUp()
    {
        var context = Android.App.Application.Context;
        var files = Directory.GetFiles(Sources, "*.cs", SearchOption.AllDirectories).ToDictionary(f => Path.GetFileNameWithoutExtension(f), File.ReadAllText);
        // Each file's list holds every view of every layout it names through Resource.Layout, with
        // each layout inflated once per file.
        var layouts = files.ToDictionary(f => f.Key, f => Regex.Matches(f.Value, @"Resource\.Layout\.(\w+)").Select(m => m.Groups[1].Value).Distinct()
            .SelectMany(name => Tree(LayoutInflater.From(context).Inflate((int)typeof(Resource.Layout).GetField(name).GetValue(null), null))).ToList());
        foreach (var (name, code) in files)
        {
            // The pool of views is this file's own layouts plus those of any file whose name
            // appears in its code as a whole word. Example: an activity that names its adapter
            // also gets the adapter's layouts.
            var views = files.Keys.Where(other => other == name || Regex.IsMatch(code, $@"\b{Regex.Escape(other)}\b")).SelectMany(other => layouts[other]).ToList();
            // A file that inflates no layout of its own is skipped, even if it looks up ids.
            if (layouts[name].Count == 0)
                continue;
            // Only the generic form FindViewById<T>(Resource.Id.x) is checked.
            foreach (Match lookup in Regex.Matches(code, @"FindViewById<([\w.]+)>\(\s*Resource\.Id\.(\w+)\s*\)"))
            {
                var id = (int)typeof(Resource.Id).GetField(lookup.Groups[2].Value).GetValue(null);
                var type = ViewType(lookup.Groups[1].Value);
                Assert.True(views.Any(v => v.Id == id && (type == null || type.IsInstanceOfType(v))),
                    $"{name}: no {lookup.Groups[1].Value} with id {lookup.Groups[2].Value} in its layouts");
            }
        }
    }

    [Fact]
    public void GermanCatalogueTranslatesTheTexts()
    {
        StaticHelper.SetLanguage(Android.App.Application.Context, "de");
        Assert.Equal("Anmelden", StringManager.Login);
        // Switching back to English leaves the language as the other tests expect it.
        StaticHelper.SetLanguage(Android.App.Application.Context, "en");
        Assert.Equal("Login", StringManager.Login);
    }
}
