/*
 * Shows a static help page on the search syntax. The activity sets its layout, finds the WebView
 * inside it and loads a constant HTML string, with its own inline CSS, into that view. No input is
 * read and no state is kept, so the page always shows the same content.
 */
namespace ScaleModelHelper
{
    using Android.App;
    using Android.OS;
    using Android.Util;

    /// <summary>
    /// The Activity attribute registers the class as an Android activity, and Label sets the title
    /// Android shows for it.
    /// </summary>
    [Activity( Label = "My Activity" )]
    public class AdvancedSearchActivity : Activity
    {
        /// <summary>
        /// Runs each time Android creates the activity. The base OnCreate call comes first, as
        /// Android requires, before the activity touches its own views.
        /// </summary>
        protected override void OnCreate( Bundle bundle )
        {
            base.OnCreate( bundle );

            // Create your application here
            this.SetContentView( Resource.Layout.AdvancedSearch );

            // This lookup works only after SetContentView, because the WebView belongs to the
            // AdvancedSearch layout; before the layout is set, FindViewById would return null.
            var advancedSearchWebView = this.FindViewById<Android.Webkit.WebView>( Resource.Id.webView1 );

            // Verbatim string, so each doubled quote becomes one quote in the HTML. The style
            // block sets white text on black, italicises the example terms and draws one-pixel
            // white borders around the summary table cells. The table lists the four combinations
            // of a brand prefix and a quoted or plain term.
            const string Options = @"
            <style type=""text/css"">
            body {
                background-color:black;
                color:white;
            }

            .searchExample {
                font-style: italic;
            }

            table.searchExampleOptions {
                border-collapse: collapse;
                border: 1px solid white;    
            }

            table.searchExampleOptions * td
            {
                border: 1px solid white;
            }
            </style>
            <div>
                <h1>Advanced Search</h1>
                <p>Search terms are separated by spaces, and will be searched with an AND operator on each term. For example, if you searched for <span class=""searchExample"">blue yellow</span>, you'd get back results that contains both the word <span class=""searchExample"">blue</span> and the word <span class=""searchExample"">yellow</span> and all the colors that match it, in this case <span class=""searchExample"">Testors 2023 - Blue Angels Yellow</span>.</p>
                <p>By default, each search term will be searched and matched on all the color brands and the color name or number contains the search term, for example, searching for <span class=""searchExample"">egg</span> will also give back <span class=""searchExample"">eggshell</span>. You can search for specific text by wrapping the search term with double quotes, for example <span class=""searchExample"">""egg""</span>.</p>
                <p>You can also further narrow down by including the name of the color brand that you want to search, for example <span class=""searchExample"">humbrol:red</span> will search only within Humbrol for any colors that contain the text <span class=""searchExample"">red</span>. It's not necessary to include the full brand name, just enough to disambiguate it from the other brands, so for Humbrol, it's enough to search for <span class=""searchExample"">h:red</span>, but for RLM, you'd need to write at least <span class=""searchExample"">rl:red</span> to disambguiate it from RAL and Revell.</p>
                <p>You can mix searching for a specific text and specific color brand by searching for <span class=""searchExample"">h:""red""</span>.</p>
                <p>To summarize supported search options:</p>
                <table class=""searchExampleOptions"">
                    <thead>
                        <tr>
                            <td>Search Term</td>
                            <td>Search in Brand</td>
                            <td>Match mode</td>
                        </tr>
                    </thead>
                    <tbody>
                        <tr>
                            <td>red</td>
                            <td>All</td>
                            <td>Contains</td>
                        </tr>
                        <tr>
                            <td>""red""</td>
                            <td>All</td>
                            <td>Exact</td>
                        </tr>
                        <tr>
                            <td>h:red</td>
                            <td>Humbrol</td>
                            <td>Contains</td>
                        </tr>
                        <tr>
                            <td>h:""red""</td>
                            <td>Humbrol</td>
                            <td>Exact</td>
                        </tr>
                    </tbody>
                </table>
            </div>
";

            // LoadData renders the string with the text/html MIME type, and no base URL is given.
            // The page depends only on the inline styles and markup inside the string.
            advancedSearchWebView.LoadData( Options, "text/html", "UTF8" );
        }
    }
}
