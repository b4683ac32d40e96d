/*
 * Ties the shared context model to PostgreSQL: whenever options are configured, it passes the
 * PostgreSql provider value to the base connection setup.
 */
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace Data.Contexts
{
    public partial class PostgrePellatoContext : PellatoContext
    {
        public PostgrePellatoContext()
        {

        }

        /// <summary>
        /// Accepts options typed for the base context, so options built for PellatoContext can be
        /// given to this subclass.
        /// </summary>
        public PostgrePellatoContext(DbContextOptions<PellatoContext> options) : base(options)
        {

        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.ConfigureConnection(optionsBuilder, DbProviderNum.PostgreSql);
        }
    }
}
