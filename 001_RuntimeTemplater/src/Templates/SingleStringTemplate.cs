/*
 * Passes the model's Content and Style through unchanged as the specific and styles fragments, so
 * this template adds no markup of its own.
 */
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class SingleStringTemplate : BaseTemplate
{
    private readonly SingleStringModel _model;

    public SingleStringTemplate(SingleStringModel model) : base(model)
    {
        _model = model;
    }

    protected override string SpecificFragment()
    {
        return _model.Content;
    }
    
    protected override string StylesFragment()
    {
        return _model.Style;
    }
}
