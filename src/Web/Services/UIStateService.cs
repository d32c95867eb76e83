/*
 * Holds UI state in a dictionary of objects keyed by strings. Typed properties read the current
 * user and breadcrumb back under the GlobalConstants keys.
 */
using Domain.Features.Users;
using Web.Models;

namespace Web.Services;

internal sealed class UIStateService : IUIStateService
{
    private readonly Dictionary<string, object> _items = new();

    private readonly List<string> _breadcrumb = [];

    public User? CurrentUser => Get<User>(GlobalConstants.CurrentUser);

    /// <summary>
    /// Gives an empty dictionary when nothing is stored, but a value of another type throws from
    /// the cast.
    /// </summary>
    public Dictionary<string, string> Breadcrumb => Get<Dictionary<string, string>>(GlobalConstants.Breadcrumb) ?? [];

    /// <summary>
    /// An existing key is overwritten instead of throwing on a duplicate.
    /// </summary>
    public void Add(string key, object value)
    {
        if (_items.ContainsKey(key))
        {
            _items[key] = value;
            return;
        }

        _items.Add(key, value);
    }

    public object? Get(string key)
    {
        return _items.GetValueOrDefault(key);
    }

    public T Get<T>(string key) => (T)_items.GetValueOrDefault(key);

    public void Remove(string key)
    {
        if (_items.ContainsKey(key))
        {
            _items.Remove(key);
        }
    }

    public void Clear()
    {
        if (_items.Count > 0)
        {
            _items.Clear();
        }
    }

    /// <summary>
    /// Returns false, with value at default, for blank or missing keys and for null or non-T
    /// values.
    /// </summary>
    public bool TryGet<T>(string key,
        out T value)
    {
        value = default!;

        if (string.IsNullOrWhiteSpace(key))
        {
            return false;
        }

        var exists = _items.ContainsKey(key);
        var current = exists ? _items[key] : null;

        if (current is T typed)
        {
            value = typed;
            return true;
        }

        return false;
    }
}
