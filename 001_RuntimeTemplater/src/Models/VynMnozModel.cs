/*
 * Extends BaseModel with three VynMno values (Kod, Vnitrni, Vnejsi), each with its own Title
 * string; Vnitrni and Vnejsi also carry a Pozn string, and ZenrenexContent is added.
 */
namespace RuntimeTemplater.Models
{
    public class VynMnozModel : BaseModel
    {
        public string? VynMnoKodTitle { get; set; }

        public string? VynMnoVnitrniTitle { get; set; }

        public string? VynMnoVnitrniPozn { get; set; }

        public string? VynMnoVnejsiTitle { get; set; }

        public string? VynMnoVnejsiPozn { get; set; }

        public string? VynMnoKod { get; set; }

        public string? VynMnoVnitrni { get; set; }

        public string? VynMnoVnejsi { get; set; }

        public string? ZenrenexContent { get; set; }
    }
}
