/*
 * A named tree node, optionally flagged as a header, holding its own child nodes.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Logic.ViewModels;

public class TankCodeThing
{
    public string Name { get; set; }
    public bool isHeader { get; set; }
    /// <summary>
    /// Starts as an empty list, so children can be added without a null check.
    /// </summary>
    public List<TankCodeThing> Children { get; set; } = new List<TankCodeThing>();
}
