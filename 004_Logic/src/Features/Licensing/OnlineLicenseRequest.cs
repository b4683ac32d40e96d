/*
 * Carries the user's input for online activation and defines the FluentValidation rules checked
 * before any network call. The licenser turns rule failures into an error response that names the
 * failing properties.
 */
using System;
using CliWrap;
using DarkHelpers;
using FluentValidation;
using Logic.Config;
using Logic.Extensions;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using ValueOf;

namespace Logic.Features.Licensing;

public class OnlineLicenseRequest
{
    public int Year { get; set; }

    public PellaToVersion Version { get; set; }

    public RuleType RuleType { get; set; }

    public string Email { get; set; }

    public string PhoneNumber { get; set; }

    public string Name { get; set; }

    public OnlineLicenseKey LicenseKey { get; set; }


    public OnlineLicenseRequest(int year, PellaToVersion version, RuleType ruleType, string email, string phoneNumber, string name, OnlineLicenseKey licenseKey)
    {
        Year = year;
        Version = version;
        RuleType = ruleType;
        Email = email;
        PhoneNumber = phoneNumber;
        Name = name;
        LicenseKey = licenseKey;
    }
}

public class OnlineLicenseRequestValidator : AbstractValidator<OnlineLicenseRequest>
{
    public OnlineLicenseRequestValidator()
    {
        // The year must be from 2003 through 2099 inclusive.
        RuleFor(a => a.Year)
            .GreaterThanOrEqualTo(2003)
            .LessThan(2100);

        RuleFor(a => a.RuleType)
            .NotNull();

        // NotEmpty rejects null, empty and whitespace-only strings. Phone number and version have
        // no rules.
        RuleFor(a => a.Email)
            .NotEmpty();

        RuleFor(a => a.Name)
            .NotEmpty();

        // LicenseKey must be non-null because its Value is read when registering.
        RuleFor(a => a.LicenseKey)
            .NotNull();
    }
}
