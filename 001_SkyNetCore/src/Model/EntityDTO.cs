/*
 * Gives DTOs a free-text match. Reflection gathers every public or non-public instance property
 * marked with SearchableAttribute and joins their non-null values into one comma-separated string.
 * The method then tests whether the search text occurs anywhere in that string, ignoring case.
 * SearchableAttribute is only a marker that opts a property in.
 */
using MassTransit;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Database;
using Sky.NetCore.Exception;
using Sky.NetCore.Model.Interfaces;
using Sky.NetCore.Model.ValueObjects;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Sky.NetCore.Model;

public class EntityDTO : ISearchable {
    public bool match(string searchString) {
        Type type = this.GetType();
        PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);
        string combined = "";
        // Values are appended in reflection order, each followed by a comma. For example, Name
        // "Ann" and Code 42 give "Ann,42,", so a search such as "n,4" matches across two
        // properties.
        foreach (var property in properties) {
            var searchableInfo = property.GetCustomAttributes(typeof(SearchableAttribute), true);
            if (searchableInfo.Length > 0) {
                var value = property.GetValue(this);
                if (value is not null)
                    combined += value.ToString() + ",";
            }
        }
        // Both sides are upper-cased before Contains, so "ann" matches "Ann". An empty search
        // string matches every object.
        if (combined.ToUpper().Contains(searchString.ToUpper()))
            return true;
        else
            return false;
    }
}

[AttributeUsage(AttributeTargets.Property)]
public class SearchableAttribute : Attribute {
}
