/*
 * A PellatoContext whose OnConfiguring hands its builder to the base ConfigureConnection with
 * DbProviderNum.Sqlite. DbHelper.GetContext builds it with or without the registered options.
 */
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace Data.Contexts
{
    public partial class SqlitePellatoContext : PellatoContext
    {
        public SqlitePellatoContext()
        {

        }

        public SqlitePellatoContext(DbContextOptions<PellatoContext> options) : base(options)
        {

        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.ConfigureConnection(optionsBuilder, DbProviderNum.Sqlite);
        }
    }
}
