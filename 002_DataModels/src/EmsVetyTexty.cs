using System;

namespace Data.Models;

public partial class EmsVetyTexty
{
    public long Id { get; set; }
}
