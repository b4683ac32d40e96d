/*
 * Persists a single flag recording whether the time limit has expired.
 */
namespace Logic.Features.Licensing.Abstractions;

public interface IPellatoTimeLimitStore
{
    bool GetIsTimeLimitExpired();
    void SetIsTimeLimitExpired(bool isTimeLimitExpired);
}
