using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace WebParaSelritro.Models
{
    // The database of the occupational-health files (PostgreSQL, connection string of the same name in Web.config).
    public partial class obrivex_form_s_oEntities : DbContext
    {
        public DbSet<Empresa> Empresa { get; set; }
        public DbSet<Formulario_S_O> Formulario_S_O { get; set; }
        public DbSet<Info_general> Info_general { get; set; }
        public DbSet<Historia_Clinica> Historia_Clinica { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Requires that connection string in config; a missing entry fails at the first use of
            // the context.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["obrivex_form_s_oEntities"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Empresa>().HasKey(e => e.Id_Empresa);
            modelBuilder.Entity<Formulario_S_O>().HasKey(f => f.Id_Formulario_S_O);
            // Each file has one company, with Id_Empresa as the foreign key; Empresa gets no
            // collection back.
            modelBuilder.Entity<Formulario_S_O>().HasOne(f => f.Empresa).WithMany().HasForeignKey(f => f.Id_Empresa);
            modelBuilder.Entity<Info_general>().HasKey(i => i.Id_Info_general);
            // No relationship is configured from Historia_Clinica to its file; the controllers
            // match Id_Formulario_S_O by value.
            modelBuilder.Entity<Historia_Clinica>().HasKey(h => h.Id_Historia_Clinica);
        }
    }
}
