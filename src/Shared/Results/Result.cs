/*
 * Success-or-failure result types, where a failure carries an error and the generic form adds a
 * value.
 */
namespace Shared.Results;

public class Result
{
    /// <summary>
    /// The constructor is protected, so results come only from the factory methods here and in the
    /// subclass.
    /// </summary>
    protected Result(Error error) => Error = error;

    public Error Error { get; }

    public bool HasError => Error != Error.None;

    public bool IsSuccess => !HasError;

    public static Result Success() => new(Error.None);

    public static Result Failure(string description) => new(new Error(description));
}

public sealed class Result<T> : Result
{
    private Result(T value, Error error) : base(error) => Value = value;

    public T Value { get; }

    public static Result<T> Success(T value) => new(value, Error.None);

    /// <summary>
    /// A failure's Value is default, which is null for reference types, so check HasError before
    /// reading Value.
    /// </summary>
    public static new Result<T> Failure(string description) => new(default!, new Error(description));
}
