/*
 * Builds a compatibility matrix for a set of matters. A CommonLoad model receives each matter
 * under its Id and runs its checks. The result becomes a header row of UN values, followed by one
 * row per matter.
 */
using Logic.Processors;
using RuntimeTemplater.Dtos;

namespace Logic.Helpers;

public static class SpolNaklTableDataGenerator
{
    public static List<List<StringPairDto>> GenerateCompatibilityTableData(IEnumerable<DecryptableZenrenex> matters)
    {
        CommonLoad model = new CommonLoad();

        foreach (DecryptableZenrenex matter in matters)
        {
            model.AddMatter(matter, matter.Id);
        }

        model.RunCheck();

        List<List<StringPairDto>> rows = new List<List<StringPairDto>>();

        List<StringPairDto> prazdnaBunka = new List<StringPairDto> { new StringPairDto("", "") };
        // The header is this same list, so the empty corner cell comes before the UN values.
        List<StringPairDto> firstRow = prazdnaBunka;

        foreach (CommonLoadMatter matter in model.Matters)
        {
            firstRow.Add(new StringPairDto(matter.Un, ""));
        }

        rows.Add(firstRow);

        foreach (CommonLoadMatter matter in model.Matters)
        {
            List<StringPairDto> matterRow = new List<StringPairDto> { new StringPairDto(matter.Un, "") };

            // Each row gets one cell per check of its matter, so row lengths follow the checks
            // that RunCheck produced.
            foreach (CommonLoadMatterCheck check in matter.Checks)
            {
                StringPairDto cell = new StringPairDto
                {
                    Value = check.ToString(),
                    Description = "cell" + check.Status
                };

                matterRow.Add(cell);
            }

            rows.Add(matterRow);
        }

        return rows;
    }
}
