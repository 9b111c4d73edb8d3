/*
 * The data context that the settings screen's constructor sets: whether the licence entry is
 * shown. Init's DataBind later replaces it with the settings row.
 */
namespace EasyFirma.UserControls
{
    public class WindowVisibility
    {
        public bool EnterLicenceVisibility { get; set; }
    }
}
