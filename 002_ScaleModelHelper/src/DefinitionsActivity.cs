/*
 * Shows a fixed glossary of color standards, gloss types and application methods, written as HTML
 * and rendered into one TextView with clickable links.
 */
using Android.App;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Widget;

namespace ScaleModelHelper
{
    /// <summary>
    /// The window title comes from the Definitions string resource.
    /// </summary>
    [Activity(Label = "@string/Definitions")]
    public class DefinitionsActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout must contain a TextView with the ID DefinitionText, or the next lookup
            // returns null.
            SetContentView(Resource.Layout.Definitions);

            TextView definitionText = FindViewById<TextView>(Resource.Id.DefinitionText);
            // Html.FromHtml turns the headings, divs, bold text and anchors into styled spans;
            // inside the verbatim string each doubled quote yields one quote character in the
            // attributes.
            definitionText.TextFormatted = Html.FromHtml("" +
@"
<h1>General color terms and definitions</h1>
<div><b><a href=""http://en.wikipedia.org/wiki/Federal_Standard_595"">FS</a></b> - Stands for Federal Standard, used by the American navy/army/air force. This application uses both FS 595B and FS 595C where there are updates or changes to the standard.</div>
<div><b><a href=""http://en.wikipedia.org/wiki/RAL_(color_space_system)"">RAL</a></b> - Originated in Germany, used in Europe mostly for traffic signs, government agencies and public services</div>
<div><b><a href=""http://en.wikipedia.org/wiki/List_of_RLM_paint_designations"">RLM</a></b> - Originated in Nazi Germany for aviation purposes, not in use today</div>
<div><b>ANA</b> - American Army-Navy Aeronautical color standard</div>
<div><b><a href=""http://en.wikipedia.org/wiki/British_Standards"">BS</a></b> - British Standards, a set of standards used in the UK for multiple issues, including construction and painting</div>
<h1>Color gloss types</h1>
<div><b>Flat / Matt</b> - Indicates that the color will dry to a non shiny layer</div>
<div><b>Satin / Semi-Gloss</b> - Indicates that the color will dry to a partially shiny layer, between matt and gloss</div>
<div><b>Gloss</b> - Indicates that the color will dry to a shiny layer</div>
<h1>Color applications</h1>
<div><b>Spray</b> - Color is packaged and applied from a spray can</div>
<div><b>Airbrush</b> - Color usually comes in a bottle prediluted to be used directly with an airbrush</div>"
                                            );
            // Without LinkMovementMethod the anchors render as link text but ignore taps.
            definitionText.MovementMethod = LinkMovementMethod.Instance;
        }
    }
}
