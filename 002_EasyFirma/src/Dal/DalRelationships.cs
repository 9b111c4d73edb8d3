/*
 * The associations of the "Dal" model as assembly attributes, as the entity designer writes them
 * beside the context. Role names are the ones the navigation properties name. Three are foreign-key
 * associations over a scalar property of the dependent entity (Position.DokumentID, Dokument.KundeID,
 * Position.ProduktID); WiederholungDokument and Zahlungen are kept in a column of the Wiederholungen
 * and Buchungen tables, and ProduktKunde (a product's suppliers) in the link table ProduktKunde.
 */
using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using EasyFirma.Dal;

[assembly: EdmRelationshipAttribute("Dal", "FK_DokumentPositionen", "Dokumente", RelationshipMultiplicity.One, typeof(Dokument), "Positionen", RelationshipMultiplicity.Many, typeof(Position), true)]
[assembly: EdmRelationshipAttribute("Dal", "FK_KundeDokument", "Kunden", RelationshipMultiplicity.ZeroOrOne, typeof(Kunde), "Dokumente", RelationshipMultiplicity.Many, typeof(Dokument), true)]
[assembly: EdmRelationshipAttribute("Dal", "FK_PositionProdukt", "Produkte", RelationshipMultiplicity.ZeroOrOne, typeof(Produkt), "Positionen", RelationshipMultiplicity.Many, typeof(Position), true)]
[assembly: EdmRelationshipAttribute("Dal", "ProduktKunde", "Produkt", RelationshipMultiplicity.Many, typeof(Produkt), "Kunde", RelationshipMultiplicity.Many, typeof(Kunde))]
[assembly: EdmRelationshipAttribute("Dal", "WiederholungDokument", "Wiederholung", RelationshipMultiplicity.Many, typeof(Wiederholung), "Dokument", RelationshipMultiplicity.ZeroOrOne, typeof(Dokument))]
[assembly: EdmRelationshipAttribute("Dal", "Zahlungen", "Dokument", RelationshipMultiplicity.ZeroOrOne, typeof(Dokument), "Buchung", RelationshipMultiplicity.Many, typeof(Buchung))]
