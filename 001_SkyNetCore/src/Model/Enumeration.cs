/*
 * Defines typed enumeration values: each subclass instance carries an Id, a display Name and an
 * optional NameAlternate, and is compared, hashed and ordered by its Id. The static Create and Of
 * methods find a value by scanning the instances an EnumerationResourceReader<T> yields, matching
 * on Id or Name. Create returns a Result with an EnumInvalid error when nothing matches, while Of
 * throws InvalidCastException. Localize replaces the names from the subclass's ResourceManager,
 * and the database-field helpers let subclasses rename the columns that hold Id, Name and
 * NameAlternate.
 */
using System.Resources;
using CSharpFunctionalExtensions;
using Microsoft.EntityFrameworkCore.Query.Internal;
using Sky.NetCore.Database;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.ValueObjects;
using Sky.NetCore.Resources;

namespace Sky.NetCore.Model;

public abstract class Enumeration : AggregateRoot,IComparable, IComparable<Id>, ILocalizable {

	public const string DEFAULT_ID_FIELD           = "ID";
	public const string DEFAULT_NAME_FIELD         = "Name";
	public const string DEFAULT_NAME_ALTERNATE_FIELD= "NameAlternate";

	public Id  ID { get;  private set; }
	public string Name { get;  private set; }
	public string NameAlternate { get;  private set; }

    public abstract ResourceManager GetResourceManager();

    protected Enumeration() {
    }

    protected Enumeration(Id id, string name) {
		ID = id;
		Name = name;
	}

	protected Enumeration(Id id, string name, string nameAlternate) : this(id, name) {
		NameAlternate = nameAlternate;
	}

	public override string ToString() => Name;

	/// <summary>
	/// Two values are equal only when they are the same runtime subclass and their Ids are equal,
	/// so two enumeration types that share ID 1 stay distinct. GetHashCode uses the Id alone, which
	/// keeps equal values hashing alike.
	/// </summary>
	public override bool Equals(object obj) {
		var otherValue = obj as Enumeration;
		if (otherValue == null) {
			return false;
		}

		var typeMatches = GetType().Equals(obj.GetType());
		var valueMatches = ID.Equals(otherValue.ID);

		return typeMatches && valueMatches;
	}

	public override int GetHashCode() {
		return ID.GetHashCode();
	}

	/// <summary>
	/// Orders by Id. A null argument returns -1, and an argument that is not an Enumeration throws
	/// InvalidCastException from the cast.
	/// </summary>
	public int CompareTo(object other) {
		if (other == null) return -1;
		return ID.CompareTo(((Enumeration)other).ID);

	}
	public int CompareTo(Id other) {
        if (other == null) return -1;
        return ID.CompareTo(other);

    }

    public virtual string GetIdDatabaseField() {
        return DEFAULT_ID_FIELD;
    }

    public virtual string GetNameDatabaseField() {
        return DEFAULT_NAME_FIELD;
    }

    public virtual string GetNameAlternateDatabaseField() {
        return DEFAULT_NAME_ALTERNATE_FIELD;
    }

    /// <summary>
    /// Looks up the resource named "I" plus the Id padded to two digits, so Id 7 gives "I07" and Id
    /// 12 gives "I12". A subclass whose ResourceManager is null keeps its names, and each name is
    /// replaced only when its lookup returns non-null.
    /// </summary>
    public virtual void Localize(string languageCulture, string alternateLanguageCulture) {

        ResourceManager rScource = GetResourceManager();
        if (rScource == null) return;
        string nameResource = $"I{ID.Value.ToString().PadLeft(2, '0')}";
        var localizer = new ResourceLocalizer(rScource, languageCulture, alternateLanguageCulture);
        var value = localizer.GetString(nameResource);
        var valueAlternate = localizer.GetStringAlternate(nameResource);
        if (value != null) Name = value;
        if (valueAlternate != null) NameAlternate = valueAlternate;

    }

    /// <summary>
    /// Returns the distance between two Ids as a non-negative int; Ids 3 and 7 give 4 in either
    /// order.
    /// </summary>
    public static int AbsoluteDifference(Enumeration firstValue, Enumeration secondValue) {
        return Math.Abs((int)firstValue.ID - (int)secondValue.ID);
    }

    public static T Of<T>(Id id) where T : Enumeration {
        var resultEnum = Create<T>(id);
        if (resultEnum.IsFailure) throw new InvalidCastException(resultEnum.Error.Message);
        return resultEnum.Value;
    }

    public static T Of<T>(string name) where T : Enumeration {
        var resultEnum = Create<T>(name);
        if (resultEnum.IsFailure) throw new InvalidCastException(resultEnum.Error.Message);
        return resultEnum.Value;
    }

    /// <summary>
    /// The cast to Id throws InvalidCastException for zero or negative values before any lookup, so
    /// Of&lt;T&gt;(0) fails there rather than with the EnumInvalid message.
    /// </summary>
    public static T Of<T>(int value) where T : Enumeration {
        var idvalue = (ValueObjects.Id)value;
        return Of<T>(idvalue);

    }

    /// <summary>
    /// These implicit conversions let an enumeration be passed where an Id or a string is expected,
    /// yielding its Id or its current, possibly localized, Name.
    /// </summary>
    public static implicit operator Id(Enumeration value) {
        return value.ID;
    }

    public static implicit operator string(Enumeration value) {
        return value.Name;
    }


    /// <summary>
    /// Validates the int as an Id first, so zero or negative input returns the Id error. It then
    /// scans the instances, comparing each Id as an int.
    /// </summary>
    public static Result<T, Error> Create<T>(int id) where T : Enumeration {
        var resultId = Id.Create(id);
        if (resultId.IsFailure) return resultId.Error;
        var item = new EnumerationResourceReader<T>().GetAll().FirstOrDefault(item => item.ID == id);
        if (item == null) return Error.EnumInvalid<T>("Value", id);
        return item;
    }

    public static Result<T, Error> Create<T>(Id id) where T : Enumeration {
        var item = new EnumerationResourceReader<T>().GetAll().FirstOrDefault(item => item.ID == id);
        if (item == null) return Error.EnumInvalid<T>("Value", id);
        return item;
    }

    /// <summary>
    /// Compares Name with ordinal, case-sensitive equality; if names repeat, the first instance in
    /// reader order wins.
    /// </summary>
    public static Result<T, Error> Create<T>(string name) where T : Enumeration {
        var item = new EnumerationResourceReader<T>().GetAll().FirstOrDefault(item => item.Name == name);
        if (item == null) return Error.EnumInvalid<T>("Value", name);
        return item;
    }

    /// <summary>
    /// Reads the column name from the first instance because the override is an instance method. A
    /// type with no instances falls back to "ID".
    /// </summary>
    public static string GetIdDatabaseField<T>() where T : Enumeration, ISystemTable {
        var item = new EnumerationResourceReader<T>().GetAll().FirstOrDefault();
        if (item == null) return DEFAULT_ID_FIELD;
        return item.GetIdDatabaseField();
    }

    /// <summary>
    /// Uses the same first-instance lookup, falling back to "Name".
    /// </summary>
    public static string GetNameDatabaseField<T>() where T : Enumeration, ISystemTable {
        var item = new EnumerationResourceReader<T>().GetAll().FirstOrDefault();
        if (item == null) return DEFAULT_NAME_FIELD;
        return item.GetNameDatabaseField(); ;
    }

    public static string GetNameAlternateDatabaseField<T>() where T : Enumeration, ISystemTable {
        var item = new EnumerationResourceReader<T>().GetAll().FirstOrDefault();
        if (item == null) return DEFAULT_NAME_ALTERNATE_FIELD;
        return item.GetNameAlternateDatabaseField(); ;
    }

}
