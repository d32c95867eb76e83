/*
 * Contract for scoped UI state: a keyed object store with typed reads, plus the current user and
 * the breadcrumb.
 */
using Domain.Features.Users;

namespace Web.Services;

public interface IUIStateService
{
    User? CurrentUser { get; }

    Dictionary<string, string> Breadcrumb { get; }

    void Add(string key, object value);

    object? Get(string key);

    T Get<T>(string key);

    void Remove(string key);

    void Clear();

    bool TryGet<T>(string key, out T value);
}
