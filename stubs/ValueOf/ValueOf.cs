// Stand-in for ValueOf.ValueOf<TValue, TThis> (ValueOf package): only the members this project calls.
namespace ValueOf;

/// <summary>
/// A value object wrapping one <typeparamref name="TValue"/>. Instances are made through
/// <see cref="From"/>, which runs <see cref="Validate"/>; two instances are equal when their
/// values are.
/// </summary>
public class ValueOf<TValue, TThis> where TThis : ValueOf<TValue, TThis>, new()
{
    public TValue Value { get; protected set; }

    public static TThis From(TValue item)
    {
        var x = new TThis { Value = item };
        x.Validate();
        return x;
    }

    /// <summary>
    /// Throws when <see cref="Value"/> is not valid; accepts every value unless overridden.
    /// </summary>
    protected virtual void Validate()
    {
    }

    public override bool Equals(object? obj)
    {
        return obj is ValueOf<TValue, TThis> other
            && other.GetType() == GetType()
            && EqualityComparer<TValue>.Default.Equals(Value, other.Value);
    }

    public override int GetHashCode() => EqualityComparer<TValue>.Default.GetHashCode(Value!);

    public static bool operator ==(ValueOf<TValue, TThis>? a, ValueOf<TValue, TThis>? b)
    {
        if (a is null)
            return b is null;
        return a.Equals(b);
    }

    public static bool operator !=(ValueOf<TValue, TThis>? a, ValueOf<TValue, TThis>? b) => !(a == b);
}
