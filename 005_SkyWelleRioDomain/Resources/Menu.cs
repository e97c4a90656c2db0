namespace Sky.WelleRio.Resources;

/// <summary>
/// The application menu as read from the Menu resource: groups, which hold categories and items,
/// and categories, which hold items. An item's Id is its position in the menu rights string.
/// </summary>
public class Menu
{
    public List<ItemGroup> ItemGroups { get; set; } = [];
}

public class ItemGroup
{
    public int Id { get; set; }

    public string Label { get; set; }

    public string Link { get; set; }

    public string IconClass { get; set; }

    public List<ItemCategory> ItemCategories { get; set; } = [];

    public List<MenuItem> Items { get; set; } = [];
}

public class ItemCategory
{
    public int Id { get; set; }

    public string Label { get; set; }

    public string Link { get; set; }

    public List<MenuItem> Items { get; set; } = [];
}

public class MenuItem
{
    public int Id { get; set; }

    public string Label { get; set; }

    public string Link { get; set; }

    public bool Visibility { get; set; }

    public bool ApplyRights { get; set; }
}
