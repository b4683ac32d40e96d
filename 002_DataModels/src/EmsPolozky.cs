using System;

namespace Data.Models;

public partial class EmsPolozky
{
    public long Id { get; set; }
}
