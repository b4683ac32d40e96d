/*
 * Renders a chemical substance page from MainChemDataModel: a card with its identifiers, then four
 * Bootstrap rows for names and synonyms, pictograms, statements and classification. Each row has a
 * ZENRENEX column, a CLP column and, only when DsdEnabled, a DSD column. In the last three rows
 * ClpFound and DsdFound decide whether a column gets a card, but the column div is written either
 * way, so empty columns keep their place and later columns stay aligned. The ZENRENEX content and
 * the first row's CLP and DSD cards are written without any found check.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Template for chemistry data rendering.
    /// </summary>
    public class MainChemDataTemplate : BaseTemplate
    {
        /// <summary>
        /// This is the model passed to the base constructor, held with its concrete type so the
        /// MainChemDataModel members can be read.
        /// </summary>
        private readonly MainChemDataModel _model;

        public MainChemDataTemplate(MainChemDataModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Specific content for chemistry template.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder html = new();

            // Card with general substance info
            html.Append($@"<div class=""card"">");
            // Cas, CisloEs and IndexCislo each follow their title on a separate line, split by br
            // elements; an empty value still leaves its title.
            html.Append($@"    <div class=""card-header"">{_model.ObecneInfoTitle}</div>");
            html.Append($@"    <div class=""card-body"">");
            html.Append($@"        <p>{_model.CasTitle} {_model.Cas}<br>{_model.CisloEsTitle} {_model.CisloEs}<br>{_model.IndexCisloTitle} {_model.IndexCislo}</p>");
            html.Append($@"    </div>");
            html.Append($@"</div>");
            html.Append($@"<br>");
            html.Append($@"");

            // ZENRENEX / CLP / DSD info cards
            html.Append($@"<div class=""row"">");
            // Column order is fixed for every row below: ZENRENEX first, CLP second, and DSD third only
            // when DsdEnabled. Later rows write the same columns so they line up under these
            // cards.
            html.Append($@"    <div class=""col"">");
            html.Append($@"        <div class=""card"">");
            html.Append($@"            <div class=""card-header"">{_model.ZenrenexTitle}</div>");
            html.Append($@"            <div class=""card-body"">{_model.ZenrenexSynonyms}</div>");
            html.Append($@"        </div>");
            html.Append($@"    </div>");
            html.Append($@"    <div class=""col"">");
            html.Append($@"        <div class=""card"">");
            html.Append($@"            <div class=""card-header"">{_model.ClpTitle}</div>");
            // This card is written without testing ClpFound, so ClpNotFoundText always appears in
            // bold under the synonyms, as an empty strong element when that text is empty.
            html.Append($@"            <div class=""card-body""> {_model.ClpSynonyms} <br><strong> {_model.ClpNotFoundText} </strong> </div>");
            html.Append($@"        </div>");
            html.Append($@"    </div>");

            // DsdEnabled is tested again in each later row, so a given flag value gives every row
            // the same two or three columns.
            if (_model.DsdEnabled)
            {
                html.Append($@"    <div class=""col"">");
                html.Append($@"        <div class=""card"">");
                html.Append($@"            <div class=""card-header"">{_model.DsdTitle}</div>");
                // As with the CLP card, DsdNotFoundText is written regardless of DsdFound.
                html.Append($@"            <div class=""card-body"">{_model.DsdSynonyms} <br><strong> {_model.DsdNotFoundText} </strong> </div>");
                html.Append($@"        </div>");
                html.Append($@"    </div>");
            }
            html.Append($@"</div>");
            html.Append($@"<br>");

            // Pictograms from different reports
            html.Append($@"<div class=""row"">");
            // The pictogram row keeps the same column order; the ZENRENEX pictogram card is
            // written with no found check.
            html.Append($@"    <div class=""col"">");
            html.Append($@"        <div class=""card"">");
            // All three pictogram cards use ZnaceniTitle as their header.
            html.Append($@"            <div class=""card-header"">{_model.ZnaceniTitle}</div>");
            html.Append($@"            <div class=""card-body"">");
            html.Append($@"                <div class=""d-flex flex-wrap"">");

            // ZENRENEX and CLP pictogram lists hold plain paths. DSD items carry a Value path and a
            // Description.
            foreach (var znacka in _model.ZenrenexZnackyImagePaths)
            {
                // Each pictogram sits in its own p-2 box at a fixed width of 120, and the
                // flex-wrap container moves boxes to a new line when the column is full. An empty
                // list leaves a card with no pictograms.
                html.Append($@"					<div class=""p-2"">");
                html.Append($@"                        <image src=""{znacka}"" width=""120"">");
                html.Append($@"                    </div>");
            }

            html.Append($@"                </div>");
            html.Append($@"            </div>");
            html.Append($@"        </div>");
            html.Append($@"    </div>");
            // This column div is written even when ClpFound is false, leaving an empty second
            // column so the DSD column stays third.
            html.Append($@"    <div class=""col"">");

            if (_model.ClpFound)
            {
                html.Append($@"        <div class=""card"">");
                html.Append($@"            <div class=""card-header"">{_model.ZnaceniTitle}</div>");
                html.Append($@"            <div class=""card-body"">");
                html.Append($@"                <div class=""d-flex flex-wrap"">");

                foreach (var znacka in _model.ClpZnackyImagePaths)
                {
                    html.Append($@"					<div class=""p-2"">");
                    html.Append($@"                        <image src=""{znacka}"" width=""120"">");
                    html.Append($@"                    </div>");
                }

                html.Append($@"                </div>");
                html.Append($@"            </div>");
                html.Append($@"        </div>");
            }

            html.Append($@"    </div>");

            if (_model.DsdEnabled)
            {
                html.Append($@"    <div class=""col"">");

                // DsdFound is only read inside DsdEnabled blocks, so it has no effect while DSD is
                // disabled.
                if (_model.DsdFound)
                {
                    html.Append($@"        <div class=""card"">");
                    html.Append($@"            <div class=""card-header"">{_model.ZnaceniTitle}</div>");
                    html.Append($@"            <div class=""card-body"">");
                    html.Append($@"                <div class=""d-flex flex-wrap"">");
                    foreach (var znacka in _model.DsdZnackyImagePaths)
                    {
                        html.Append($@"					<div class=""p-2"">");
                        // Unlike the ZENRENEX and CLP pictograms, each DSD one carries its
                        // Description text under the image.
                        html.Append($@"                        <image src=""{znacka.Value}"" width=""120"">");
                        html.Append($@"						<p class=""d-flex flex-wrap"">{znacka.Description}</p>");
                        html.Append($@"                    </div>");
                    }

                    html.Append($@"                </div>");
                    html.Append($@"            </div>");
                    html.Append($@"        </div>");
                }

                html.Append($@"    </div> ");
            }
            html.Append($@"</div>");
            html.Append($@"<br>");

            // H/P/R statements from different classifications
            html.Append($@"<div class=""row"">");
            // Placeholder card under the ZENRENEX column, because this row has no ZENRENEX content. It keeps
            // the CLP and DSD statements in columns two and three.
            html.Append($@"    <div class=""col flex-shrink"">");
            html.Append($@"        <div class=""card"">");
            html.Append($@"            <div class=""card-body"">");
            html.Append($@"                <!--empty space-->          ");
            html.Append($@"            </div>");
            html.Append($@"        </div>");
            html.Append($@"    </div>");

            html.Append($@"    <div class=""col"">");
            // The CLP statements card shows the signal word, then a table with one row per entry
            // in ClpHVety.
            if (_model.ClpFound)
            {
                html.Append($@"        <div class=""card"">");
                html.Append($@"            <div class=""card-body"">");
                html.Append($@"                <h4>{_model.ClpSignalWordTitle}</h4>");
                html.Append($@"                <p>{_model.ClpSignalWord}</p>");
                html.Append($@"                <h4>{_model.ClpHVetyTitle}</h4>");
                html.Append($@"                <table class=""table-hover"">");
                html.Append($@"                    <tbody>");
                foreach (var hveta in _model.ClpHVety)
                {
                    html.Append($@"						<tr>");
                    html.Append($@"                            <td>{hveta.ValueOne}</td>");
                    // The link text is the same ClpPVetyTitle on every row; only the href, taken
                    // from ValueTwo, differs per statement.
                    html.Append($@"                            <td><a href=""{hveta.ValueTwo}"">{_model.ClpPVetyTitle}</a></td>");
                    html.Append($@"                            <td>{hveta.Description}</td>");
                    html.Append($@"                        </tr>");
                }
                html.Append($@"                    </tbody>");
                html.Append($@"                </table>");
                // A fixed relative link with href list follows the table, labelled by
                // ClpSeznamPVetTitle.
                html.Append($@"                <a href=""list"">{_model.ClpSeznamPVetTitle}</a>");
                html.Append($@"            </div>");
                html.Append($@"        </div>");
            }
            html.Append($@"    </div>");


            if (_model.DsdEnabled)
            {
                html.Append($@"    <div class=""col"">");

                if (_model.DsdFound)
                {
                    html.Append($@"        <div class=""card"">");
                    html.Append($@"            <div class=""card-body"">");
                    // The DSD card has no signal word; it writes two tables, DsdRVety then
                    // DsdSVety, with each row holding Value and Description.
                    html.Append($@"                <h4>{_model.DsdRVetyTitle}</h4>");
                    html.Append($@"                <table class=""table-hover"">");
                    html.Append($@"                    <tbody>");

                    foreach (var veta in _model.DsdRVety)
                    {
                        html.Append($@"						<tr>");
                        html.Append($@"                            <td>{veta.Value}</td>");
                        html.Append($@"                            <td>{veta.Description}</td>");
                        html.Append($@"                        </tr>");
                    }

                    html.Append($@"                    </tbody>");
                    html.Append($@"                </table>");
                    // Appending the empty string adds no output.
                    html.Append($@"");
                    html.Append($@"                <h4>{_model.DsdSVetyTitle}</h4>");
                    html.Append($@"                <table class=""table-hover"">");
                    html.Append($@"                    <tbody>");

                    foreach (var veta in _model.DsdSVety)
                    {
                        html.Append($@"						<tr>");
                        html.Append($@"                            <td>{veta.Value}</td>");
                        html.Append($@"                            <td>{veta.Description}</td>");
                        html.Append($@"                        </tr>");
                    }

                    html.Append($@"                    </tbody>");
                    html.Append($@"                </table>");
                    html.Append($@"            </div>");
                    html.Append($@"        </div>");
                }

                html.Append($@"    </div>");
            }

            html.Append($@"</div>");
            html.Append($@"<br>");

            // Classification details per report
            html.Append($@"<div class=""row"">");
            // The classification row keeps the same order: the ZENRENEX table, then the CLP card
            // under ClpFound, then the DSD card under DsdEnabled and DsdFound.
            html.Append($@"    <div class=""col"">");
            html.Append($@"        <div class=""card"">");
            html.Append($@"            <div class=""card-header"">{_model.KlasifikaceTitle}</div>");
            html.Append($@"            <div class=""card-body"">");
            html.Append($@"                <table class=""table-hover"">");
            html.Append($@"                    <tbody>");
            html.Append($@"                        <tr>");
            // The ZENRENEX classification table is always written, with five fixed rows and no found
            // check.
            html.Append($@"                            <td>{_model.ZenrenexTridaTitle}</td>");
            html.Append($@"                            <td>{_model.ZenrenexTrida}</td>");
            html.Append($@"                        </tr>");
            html.Append($@"                        <tr>");
            html.Append($@"                            <td>{_model.ZenrenexKlasKodTitle}</td>");
            // Hint values go into title attributes, so browsers show them as tooltips when the
            // pointer rests on the cell. The CLP item hints and the DSD cell descriptions below
            // work the same way.
            html.Append($@"                            <td title=""{_model.ZenrenexKlasKodHint}"">{_model.ZenrenexKlasKod}</td>");
            html.Append($@"                        </tr>");
            html.Append($@"                        <tr>");
            html.Append($@"                            <td>{_model.ZenrenexObalSkupTitle}</td>");
            html.Append($@"                            <td>{_model.ZenrenexObalSkup}</td>");
            html.Append($@"                        </tr>");
            html.Append($@"                        <tr>");
            html.Append($@"                            <td>{_model.ZenrenexKemlKodTitle}</td>");
            // The ZenrenexKemlKod and BrineTroCislo cells share the bg-warning highlight.
            html.Append($@"                            <td class=""bg-warning"" title=""{_model.ZenrenexKemlKodHint}"">{_model.ZenrenexKemlKod}</td>");
            html.Append($@"                        </tr>");
            html.Append($@"                        <tr>");
            html.Append($@"                            <td>{_model.BrineTroCisloTitle}</td>");
            html.Append($@"                            <td class=""bg-warning"">{_model.BrineTroCislo}</td>");
            html.Append($@"                        </tr>");
            html.Append($@"                    </tbody>");
            html.Append($@"                </table>");
            html.Append($@"            </div>");
            html.Append($@"        </div>");
            html.Append($@"    </div>");

            // As in the earlier rows, the CLP column div is written regardless of ClpFound.
            html.Append($@"    <div class=""col"">");
            if (_model.ClpFound)
            {
                html.Append($@"        <div class=""card"">");
                html.Append($@"            <div class=""card-header"">{_model.KlasifikaceTitle}</div>");
                html.Append($@"            <div class=""card-body"">");
                html.Append($@"                <h5>{_model.ClpKlasifikaceTitle}</h5>");
                html.Append($@"                <table class=""table-hover"">");
                html.Append($@"                    <tbody>");
                // Each CLP classification item gives three cells: ValueOne with Hint as its
                // tooltip, then ValueTwo and Description.
                foreach (var item in _model.ClpKlasifikaceItems)
                {
                    html.Append($@"						<tr>");
                    html.Append($@"                            <td title=""{item.Hint}"">{item.ValueOne}</td>");
                    html.Append($@"							<td>{item.ValueTwo}</td>");
                    html.Append($@"                            <td>{item.Description}</td>");
                    html.Append($@"                        </tr>");
                }
                html.Append($@"                    </tbody>");
                html.Append($@"                </table>");
                html.Append($@"            </div>");
                html.Append($@"        </div>");
            }
            html.Append($@"    </div>");

            if (_model.DsdEnabled)
            {
                html.Append($@"    <div class=""col"">");
                if (_model.DsdFound)
                {
                    html.Append($@"        <div class=""card"">");
                    html.Append($@"            <div class=""card-header"">{_model.KlasifikaceTitle}</div>");
                    html.Append($@"            <div class=""card-body"">");
                    html.Append($@"                <h5>{_model.DsdKlasifikaceTitle}</h5>");
                    html.Append($@"                <table class=""table-hover"">");
                    html.Append($@"                    <tbody>");
                    // DsdKlasifikaceItems is a list of rows, each a list of items, and each item
                    // becomes one cell with Description as its tooltip. Rows are not padded: a row
                    // of two items gives two cells even when another row has three.
                    foreach (var row in _model.DsdKlasifikaceItems)
                    {
                        html.Append($@"						<tr>");

                        foreach (var item in row)
                        {
                            html.Append($@"								<td title=""{item.Description}"">{item.Value}</td>");
                        }

                        html.Append($@"                        </tr>");
                    }
                    html.Append($@"                    </tbody>");
                    html.Append($@"                </table>");
                    html.Append($@"            </div>");
                    html.Append($@"        </div>");
                }

                html.Append($@"    </div>");
            }
            // Unlike the earlier rows, the last row is not followed by a br.
            html.Append($@"</div>");


            return html.ToString();
        }
    }
}
