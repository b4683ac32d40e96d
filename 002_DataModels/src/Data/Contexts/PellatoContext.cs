using Data.Models;

using Microsoft.EntityFrameworkCore;

namespace Data.Contexts;

/// <summary>
/// Context over every table of the database. It sets no provider itself; a subclass picks one by
/// calling ConfigureConnection from OnConfiguring.
/// </summary>
public class PellatoContext : DbContext
{
    #region Constructors

    /// <summary>
    /// With this constructor no options are supplied, so the connection comes only from
    /// ConfigureConnection.
    /// </summary>
    public PellatoContext()
    {
    }

    public PellatoContext(DbContextOptions<PellatoContext> options)
        : base(options)
    {
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// The sets are virtual so they can be overridden or replaced in tests.
    /// </summary>
    public virtual DbSet<Zenrenex> Zenrenex { get; set; }
    public virtual DbSet<Chem> Chem { get; set; }
    public virtual DbSet<ChemKlas> ChemKlas { get; set; }
    public virtual DbSet<ChemSyn> ChemSyn { get; set; }
    public virtual DbSet<Chl> Chl { get; set; }
    public virtual DbSet<ChlItems> ChlItems { get; set; }
    public virtual DbSet<Distances> Distances { get; set; }
    public virtual DbSet<Ems> Ems { get; set; }
    public virtual DbSet<EmsPolozky> EmsPolozky { get; set; }
    public virtual DbSet<EmsPolozkyTexty> EmsPolozkyTexty { get; set; }
    public virtual DbSet<EmsTexty> EmsTexty { get; set; }
    public virtual DbSet<EmsVety> EmsVety { get; set; }
    public virtual DbSet<EmsVetyTexty> EmsVetyTexty { get; set; }
    public virtual DbSet<Erg> Erg { get; set; }
    public virtual DbSet<ErgGuide> ErgGuide { get; set; }
    public virtual DbSet<ErgLatky> ErgLatky { get; set; }
    public virtual DbSet<ErgPokyny> ErgPokyny { get; set; }
    public virtual DbSet<Imdg> Imdg { get; set; }
    public virtual DbSet<ImdgTexty> ImdgTexty { get; set; }
    public virtual DbSet<KodovaniCisteren> KodovaniCisteren { get; set; }
    public virtual DbSet<KodovaniCisterenKody> KodovaniCisterenKody { get; set; }
    public virtual DbSet<Lang> Lang { get; set; }
    public virtual DbSet<Lookup> Lookup { get; set; }
    public virtual DbSet<Md> Md { get; set; }
    public virtual DbSet<MdLatky> MdLatky { get; set; }
    public virtual DbSet<MdOdkazy> MdOdkazy { get; set; }
    public virtual DbSet<MdStaty> MdStaty { get; set; }
    public virtual DbSet<MdTexty> MdTexty { get; set; }
    public virtual DbSet<Nl> Nl { get; set; }
    public virtual DbSet<NlAdresy> NlAdresy { get; set; }
    public virtual DbSet<NlItems> NlItems { get; set; }
    public virtual DbSet<Obaly> Obaly { get; set; }
    public virtual DbSet<Odpady> Odpady { get; set; }
    public virtual DbSet<OdpadyPoznamky> OdpadyPoznamky { get; set; }
    public virtual DbSet<OdpadyVazby> OdpadyVazby { get; set; }
    public virtual DbSet<P10> P10 { get; set; }
    public virtual DbSet<P12> P12 { get; set; }
    public virtual DbSet<P15> P15 { get; set; }
    public virtual DbSet<P15Texty> P15Texty { get; set; }
    public virtual DbSet<P3a> P3a { get; set; }
    public virtual DbSet<P3aTexty> P3aTexty { get; set; }
    public virtual DbSet<P3b> P3b { get; set; }
    public virtual DbSet<P3bTexty> P3bTexty { get; set; }
    public virtual DbSet<P4> P4 { get; set; }
    public virtual DbSet<P4Texty> P4Texty { get; set; }
    public virtual DbSet<P7> P7 { get; set; }
    public virtual DbSet<Predpisy> Predpisy { get; set; }
    public virtual DbSet<Prot> Prot { get; set; }
    public virtual DbSet<ProtValues> ProtValues { get; set; }
    public virtual DbSet<Pvety> Pvety { get; set; }
    public virtual DbSet<Rvety> Rvety { get; set; }
    public virtual DbSet<RvetyTexty> RvetyTexty { get; set; }
    public virtual DbSet<SpolNakl> SpolNakl { get; set; }
    public virtual DbSet<Svety> Svety { get; set; }
    public virtual DbSet<SvetyTexty> SvetyTexty { get; set; }
    public virtual DbSet<Synonyma> Synonyma { get; set; }
    public virtual DbSet<T110312> T110312 { get; set; }
    public virtual DbSet<T411196> T411196 { get; set; }
    public virtual DbSet<T411196Texty> T411196Texty { get; set; }
    public virtual DbSet<ZkusTlak> ZkusTlak { get; set; }
    public virtual DbSet<ZkusTlakTexty> ZkusTlakTexty { get; set; }
    public virtual DbSet<Zon> Zon { get; set; }
    public virtual DbSet<ZonItems> ZonItems { get; set; }
    public virtual DbSet<Setting> Settings { get; set; }

    #endregion Properties

    #region Overrides

    /// <summary>
    /// In debug builds turns on sensitive data logging, whether or not options were already supplied,
    /// so parameter values appear in Entity Framework logs.
    /// </summary>
    protected void ConfigureConnection(DbContextOptionsBuilder optionsBuilder, DbProviderNum supportedProvider)
    {
        // Options passed through the constructor count as configured, and the stored connection
        // string is then not consulted.
        if (!optionsBuilder.IsConfigured)
        {
            var cs = DbHelper.GetConnectionString();

            // All three failures here throw NullReferenceException, so callers that catch by type
            // must catch that one.
            if (cs == null)
            {
                throw new NullReferenceException("Connection string is not configured. Call SetConnectionString first, before using DbHelper");
            }

            var dbProvider = cs.GetProvider();

            // The provider is checked before the switch, so a context bound to one provider
            // refuses a string for another even if the switch could handle it.
            if (dbProvider != supportedProvider)
            {
                throw new NullReferenceException($"Invalid database provider: {dbProvider}. The only suppported is {supportedProvider}");
            }

            switch (dbProvider)
            {
                case DbProviderNum.PostgreSql:
                    optionsBuilder.UseNpgsql(cs.Construct());
                    break;

                case DbProviderNum.Sqlite:
                    optionsBuilder.UseSqlite(cs.Construct());
                    break;

                default:
                    throw new NullReferenceException($"Invalid database provider > {dbProvider}");
            }
        }

        // mozna smazat na produkci - zobrazi hodnoty v logu pri baboracce
#if DEBUG
        optionsBuilder.EnableSensitiveDataLogging();
#endif
    }

    #endregion Overrides
}
