/*
 * What a ShowEventsArgs asks the main window for: which screen to show (ControlType) and what the
 * screen should do when it opens (ControlAction).
 */
namespace EasyFirma
{
    public enum ControlType
    {
        StartControl,
        KundenControl,
        ProdukteControl,
        AngeboteControl,
        AufträgeControl,
        LieferscheineControl,
        RechnungenControl,
        GutschriftenControl,
        BestellungControl,
        MahnungenControl,
        DocumentControl,
        DokumentenListControl,
        AusgabenControl,
        WiederholungControl,
        VertragControl,
        ReportsControl,
        SettingsControl
    }

    public enum ControlAction
    {
        ActionAlle,
        ActionNeu,
        ActionOpen,
        ActionLetzte,
        ActionKundenId,
        ActionNeuWithSelectedKunde,
        ActionBackWithSelectedKunde,
        ActionBackWithSelectedProdukt
    }
}
