/*
 * Mutable record with a long key and a nullable long Version1. Inside Data.Models the name Version
 * resolves to this class rather than System.Version.
 */
using System;

namespace Data.Models;

public partial class Version
{
    public long Id { get; set; }

    public long? Version1 { get; set; }
}
