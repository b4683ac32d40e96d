/*
 * Time-limit store that always reports the limit as not expired and ignores updates.
 */
using Logic.Features.Licensing.Abstractions;

namespace Logic.Features.Licensing;

public class PellatoTimeLimitStoreMockEmpty : IPellatoTimeLimitStore
{
    public bool GetIsTimeLimitExpired()
        => false;

    public void SetIsTimeLimitExpired(bool isTimeLimitExpired)
    {
    }
}
