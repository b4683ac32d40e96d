using System;

namespace Data.Models;

public partial class EmsVety
{
    public long Id { get; set; }
}
