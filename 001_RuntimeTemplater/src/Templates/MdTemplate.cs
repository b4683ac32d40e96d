/*
 * Renders an MdModel in this order: Text, two labelled values (Platnost and Ptv), then a striped
 * table with one row for each MdModel.MdState in Staty. TitleStat, TitlePrist and TitleOdst head
 * the Nazev, Prist and Odst columns, in that order.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class MdTemplate : BaseTemplate
    {
        private readonly MdModel _model;

        public MdTemplate(MdModel model) : base(model)
        {
            _model = model;
        }

        protected override string SpecificFragment()
        {
            StringBuilder sb = new StringBuilder();
            // Text opens the fragment without a wrapping element, so any markup it contains is
            // kept as is.
            sb.Append($"{_model.Text}");
            sb.Append("    <br>");
            sb.Append($"    <strong>{_model.TitlePlatnost}</strong>");
            sb.Append($"    {_model.Platnost}");
            sb.Append("    <br>");
            sb.Append($"    <strong>{_model.TitlePtv}</strong>");
            sb.Append($"    {_model.Ptv}");
            sb.Append("    <br>");
            sb.Append("    <br>");
            sb.Append($"        <p><strong>{_model.TitleSeznamStatu}</strong></p>");
            sb.Append("    <table class=\"table table-striped\">");
            sb.Append("        <thead>");
            sb.Append("             <tr>");
            sb.Append($"                  <th>{_model.TitleStat}</th>");
            sb.Append($"\t\t   \t\t  <th>{_model.TitlePrist}</th>");
            sb.Append($"                  <th>{_model.TitleOdst}</th>");
            sb.Append("             </tr>");
            sb.Append("\t\t</thead>");
            sb.Append("        <tbody>");

            // Each row's cell order must stay Nazev, Prist, Odst to match the headers above. An
            // empty Staty leaves a table with headers and no body rows. The tabs and spaces in
            // these literals have no effect on the rendered table.
            foreach (MdModel.MdState item in _model.Staty)
            {
                sb.Append("\t\t\t\t <tr>");
                sb.Append($"\t\t\t\t\t <td>{item.Nazev}</td>");
                sb.Append($"\t\t\t\t\t <td>{item.Prist}</td>");
                sb.Append($"                     <td>{item.Odst}</td>");
                sb.Append("                 </tr>");
            }

            sb.Append("        </tbody>");
            sb.Append("    </table>");

            return sb.ToString();
        }
    }
}
