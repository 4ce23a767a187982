/*
 * Reads the embedded conceptual, store and mapping files of the entity model as XML. It compares
 * them with the entity and association types that Entity Framework builds from the assembly's
 * classes, and with the ObjectSet properties of Y_Entities. Each test loads the files it needs
 * afresh. The store file is checked for cascades and column nullability, and the mapping file for
 * one column per conceptual property.
 */
using System.Collections.Generic;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using Y_Product;

/// <summary>
/// The model that DataManager.Connect reads from res://*/Y_Model.*. Mono's Entity Framework lacks the
/// schemas that validate CSDL, SSDL and MSL, so the files are read as XML and held against the
/// entity classes as EF itself sees them.
/// </summary>
public class ModelTests
{
    private static readonly XNamespace Csdl = "http://schemas.microsoft.com/ado/2008/09/edm";
    private static readonly XNamespace Ssdl = "http://schemas.microsoft.com/ado/2009/02/edm/ssdl";
    private static readonly XNamespace Msl = "http://schemas.microsoft.com/ado/2008/09/mapping/cs";

    /// <summary>
    /// Turns an End element's Multiplicity text into the enum value EF reports, so both sides
    /// compare as the same string.
    /// </summary>
    private static readonly Dictionary<string, RelationshipMultiplicity> Multiplicities = new Dictionary<string, RelationshipMultiplicity>
    {
        { "0..1", RelationshipMultiplicity.ZeroOrOne }, { "1", RelationshipMultiplicity.One }, { "*", RelationshipMultiplicity.Many }
    };

    /// <summary>
    /// Opens a manifest resource of the entity assembly by its exact name; a wrong name gives a
    /// null stream, which StreamReader rejects.
    /// </summary>
    private static XElement Load(string name)
    {
        return XElement.Load(new StreamReader(typeof(Y_Entities).Assembly.GetManifestResourceStream(name)));
    }

    /// <summary>
    /// The explicit string conversion returns null for a missing attribute instead of throwing.
    /// </summary>
    private static string Attr(XElement element, string name)
    {
        return (string)element.Attribute(name);
    }

    [Fact]
    public void EveryEntityClassAndSetIsInTheConceptualModel()
    {
        XElement csdl = Load("Y_Model.csdl");
        var classes = new ObjectItemCollection();
        // EF reflects the entity classes of the assembly; the count pins the model at eleven
        // entity types.
        classes.LoadFromAssembly(typeof(Y_Entities).Assembly);
        var entities = classes.GetItems<GlobalItem>().OfType<EntityType>().ToList();
        Assert.Equal(11, entities.Count);

        foreach (EntityType entity in entities)
        {
            XElement type = csdl.Elements(Csdl + "EntityType").Single(t => Attr(t, "Name") == entity.Name);
            Assert.Equal(entity.KeyMembers.Select(k => k.Name),
                type.Element(Csdl + "Key").Elements().Select(k => Attr(k, "Name")));
            // Each name is joined to its nullability and the results are sorted, so the order of
            // properties in the file does not matter. For example, a date property that may not be
            // null compares as dateFalse.
            Assert.Equal(entity.Properties.Select(p => p.Name + p.Nullable).OrderBy(p => p),
                type.Elements(Csdl + "Property").Select(p => Attr(p, "Name") + bool.Parse(Attr(p, "Nullable"))).OrderBy(p => p));
            // The Relationship attribute is qualified by the model namespace. Substring(8) drops
            // the eight characters of "Y_Model.", so only the bare association name is compared,
            // together with the navigation name and the target role.
            Assert.Equal(entity.NavigationProperties.Select(n => n.Name + n.RelationshipType.Name + n.ToEndMember.Name).OrderBy(n => n),
                type.Elements(Csdl + "NavigationProperty").Select(n => Attr(n, "Name") + Attr(n, "Relationship").Substring(8) + Attr(n, "ToRole")).OrderBy(n => n));
        }

        // Y_Entities creates each ObjectSet by the name of its entity set.
        var sets = typeof(Y_Entities).GetProperties()
            .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(ObjectSet<>))
            .Select(p => p.Name + ":Y_Model." + p.PropertyType.GetGenericArguments()[0].Name).OrderBy(s => s);
        // The container must carry the context's name, and each set must pair with its
        // namespace-qualified entity type.
        XElement container = csdl.Element(Csdl + "EntityContainer");
        Assert.Equal("Y_Entities", Attr(container, "Name"));
        Assert.Equal(sets, container.Elements(Csdl + "EntitySet").Select(s => Attr(s, "Name") + ":" + Attr(s, "EntityType")).OrderBy(s => s));
    }

    [Fact]
    public void EveryAssociationOfTheClassesIsAForeignKeyOfTheModel()
    {
        XElement csdl = Load("Y_Model.csdl");
        var classes = new ObjectItemCollection();
        classes.LoadFromAssembly(typeof(Y_Entities).Assembly);

        // Every association EF finds in the classes must exist in the conceptual model with the
        // same roles, in the same order, and with the same multiplicities.
        foreach (AssociationType association in classes.GetItems<GlobalItem>().OfType<AssociationType>())
        {
            XElement element = csdl.Elements(Csdl + "Association").Single(a => Attr(a, "Name") == association.Name);
            Assert.Equal(association.AssociationEndMembers.Select(m => m.Name + m.RelationshipMultiplicity),
                element.Elements(Csdl + "End").Select(e => Attr(e, "Role") + Multiplicities[Attr(e, "Multiplicity")]));
            XElement dependent = element.Element(Csdl + "ReferentialConstraint").Element(Csdl + "Dependent");
            // The second end of each association in the classes must be the dependent role of the
            // file's referential constraint, so every association must be backed by a foreign key.
            Assert.Equal(association.AssociationEndMembers[1].Name, Attr(dependent, "Role"));
        }
    }

    /// <summary>
    /// The delete prompts promise that a directory takes its subdirectories, types and their
    /// entries with it, and a type its entries. SQL Server Compact refuses a cascade on a table's
    /// own key, so the store cascades all but the subdirectories.
    /// </summary>
    [Fact]
    public void DeletingADirectoryOrATypeCascades()
    {
        var cascading = new[] { "Reference_Self", "Reference_TurnoverType_Turnover", "Reference_TypeDirectory_TurnoverType" };
        // The conceptual model cascades all three. The sorted store list is the same without its
        // first name, the self-reference.
        Assert.Equal(cascading, Cascading(Load("Y_Model.csdl"), Csdl));
        Assert.Equal(cascading.Skip(1), Cascading(Load("Y_Model.ssdl"), Ssdl));
    }

    /// <summary>
    /// Returns the sorted names of the associations that carry a Cascade OnDelete on any end, using
    /// the namespace of whichever schema is passed.
    /// </summary>
    private static string[] Cascading(XElement schema, XNamespace ns)
    {
        return schema.Elements(ns + "Association")
            .Where(a => a.Descendants(ns + "OnDelete").Any(d => Attr(d, "Action") == "Cascade"))
            .Select(a => Attr(a, "Name")).OrderBy(n => n).ToArray();
    }

    [Fact]
    public void TheMappingJoinsEveryPropertyToAColumnOfItsTable()
    {
        XElement csdl = Load("Y_Model.csdl");
        XElement ssdl = Load("Y_Model.ssdl");
        XElement msl = Load("Y_Model.msl");
        // There is one EntitySetMapping per entity set, eleven in all, to match the entity count
        // checked in the first test.
        var setMappings = msl.Descendants(Msl + "EntitySetMapping").ToList();
        Assert.Equal(11, setMappings.Count);

        foreach (XElement setMapping in setMappings)
        {
            // Follows the set mapping to its conceptual set and type, then follows the mapping
            // fragment to its store set and table.
            XElement set = csdl.Element(Csdl + "EntityContainer").Elements(Csdl + "EntitySet").Single(s => Attr(s, "Name") == Attr(setMapping, "Name"));
            XElement typeMapping = setMapping.Element(Msl + "EntityTypeMapping");
            Assert.Equal(Attr(set, "EntityType"), Attr(typeMapping, "TypeName"));
            XElement type = csdl.Elements(Csdl + "EntityType").Single(t => "Y_Model." + Attr(t, "Name") == Attr(set, "EntityType"));

            XElement fragment = typeMapping.Element(Msl + "MappingFragment");
            XElement storeSet = ssdl.Element(Ssdl + "EntityContainer").Elements(Ssdl + "EntitySet").Single(s => Attr(s, "Name") == Attr(fragment, "StoreEntitySet"));
            XElement table = ssdl.Elements(Ssdl + "EntityType").Single(t => "Y_Model.Store." + Attr(t, "Name") == Attr(storeSet, "EntityType"));
            var columns = fragment.Elements(Msl + "ScalarProperty").ToDictionary(p => Attr(p, "Name"), p => Attr(p, "ColumnName"));

            // Each conceptual property must be mapped, and every mapped name must be a property of
            // the type.
            Assert.Equal(type.Elements(Csdl + "Property").Select(p => Attr(p, "Name")).OrderBy(n => n), columns.Keys.OrderBy(n => n));
            foreach (XElement property in type.Elements(Csdl + "Property"))
            {
                XElement column = table.Elements(Ssdl + "Property").Single(c => Attr(c, "Name") == columns[Attr(property, "Name")]);
                // A store column without a Nullable attribute counts as nullable, but the
                // conceptual property must say true explicitly. So a property that is nullable
                // needs a column that does not say false, and a property that is not nullable
                // needs a column that does.
                Assert.Equal(Attr(property, "Nullable") == "true", Attr(column, "Nullable") != "false");
            }
        }
    }
}
