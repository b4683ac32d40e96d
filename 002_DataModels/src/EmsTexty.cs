using System;

namespace Data.Models;

public partial class EmsTexty
{
    public long Id { get; set; }
}
