/*
 * One field of the import wizard's mapping: the property to fill (Name), its caption from the
 * resources (DisplayName) and the column of the source data assigned to it (Field; empty while
 * unassigned).
 */
namespace EasyFirma.Konfig
{
    public class ImportFieldsMappingItem
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Field { get; set; }
    }
}
