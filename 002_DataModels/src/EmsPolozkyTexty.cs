using System;

namespace Data.Models;

public partial class EmsPolozkyTexty
{
    public long Id { get; set; }
}
