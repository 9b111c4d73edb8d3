/*
 * The entity model that DalContainer loads from the program's resources (DalContainer.csdl, .ssdl,
 * .msl) against the entity classes.
 */
using System;
using System.Data.Objects.DataClasses;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using EasyFirma.Dal;
using Xunit;

namespace EasyFirma.Tests
{
    public class ModelTests
    {
        private static XDocument Resource(string pName)
        {
            using (var stream = typeof(DalContainer).Assembly.GetManifestResourceStream(pName))
            {
                return XDocument.Load(stream);
            }
        }

        [Fact]
        public void EveryMappedPropertyOfTheEntityClassesIsInTheModelAndMappedToAColumn()
        {
            var csdl = Resource("DalContainer.csdl");
            var ssdl = Resource("DalContainer.ssdl");
            var msl = Resource("DalContainer.msl");
            var entityTypes = new[] { typeof(Dokument), typeof(Kunde), typeof(Position), typeof(Produkt), typeof(DokText), typeof(Einstellung), typeof(Wiederholung), typeof(Einstellung2), typeof(Buchung) };
            // The conceptual model must hold exactly these nine entity types and no others. Names
            // are compared sorted, so the order does not matter.
            Assert.Equal(entityTypes.Select(x => x.Name).OrderBy(x => x), csdl.Root.Elements().Where(x => x.Name.LocalName == "EntityType").Select(x => (string)x.Attribute("Name")).OrderBy(x => x));

            foreach (var type in entityTypes)
            {
                // Each Single fails the test if the element is missing or appears twice. That
                // covers the conceptual type, the mapping for "IsTypeOf(Dal.<Name>)", its one
                // MappingFragment and the store type named by StoreEntitySet.
                var conceptual = csdl.Root.Elements().Single(x => x.Name.LocalName == "EntityType" && (string)x.Attribute("Name") == type.Name);
                var mapping = msl.Descendants().Single(x => x.Name.LocalName == "EntityTypeMapping" && (string)x.Attribute("TypeName") == "IsTypeOf(Dal." + type.Name + ")");
                var table = (string)mapping.Descendants().Single(x => x.Name.LocalName == "MappingFragment").Attribute("StoreEntitySet");
                var store = ssdl.Root.Elements().Single(x => x.Name.LocalName == "EntityType" && (string)x.Attribute("Name") == table);
                foreach (var property in type.GetProperties())
                {
                    var scalar = property.GetCustomAttribute<EdmScalarPropertyAttribute>();
                    var navigation = property.GetCustomAttribute<EdmRelationshipNavigationPropertyAttribute>();
                    // Only properties with an EDM scalar or navigation attribute are checked;
                    // other public properties are skipped.
                    if (scalar != null)
                    {
                        var element = conceptual.Elements().Single(x => x.Name.LocalName == "Property" && (string)x.Attribute("Name") == property.Name);
                        // A missing Nullable attribute counts as nullable; only "false" marks a
                        // property as required.
                        Assert.Equal(scalar.IsNullable, (string)element.Attribute("Nullable") != "false");
                        // The column comes from the mapping element with the property's name, and
                        // exactly one store property may carry that column name.
                        var column = (string)mapping.Descendants().Single(x => (string)x.Attribute("Name") == property.Name).Attribute("ColumnName");
                        Assert.Single(store.Elements(), x => x.Name.LocalName == "Property" && (string)x.Attribute("Name") == column);
                    }
                    else if (navigation != null)
                    {
                        var element = conceptual.Elements().Single(x => x.Name.LocalName == "NavigationProperty" && (string)x.Attribute("Name") == property.Name);
                        // The attribute names the relationship without its namespace, so "Dal." is
                        // added to match the CSDL.
                        Assert.Equal("Dal." + navigation.RelationshipName, (string)element.Attribute("Relationship"));
                        Assert.Equal(navigation.TargetRoleName, (string)element.Attribute("ToRole"));
                    }
                }
            }
        }
    }
}
