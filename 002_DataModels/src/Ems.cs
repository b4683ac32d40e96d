using System;

namespace Data.Models;

public partial class Ems
{
    public long Id { get; set; }
}
