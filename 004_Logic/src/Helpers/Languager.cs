/*
 * Builds a language selector from the shared language list through the static factory. It keeps
 * the chosen language as an observable property and republishes each change of it as a
 * CurrentLanguageChanged event carrying the new code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Logic.HelperModels;

namespace Logic.Helpers;

public partial class Languager : ObservableObject
{
	private Languager()
	{
		
	}
	
	
	
	[ObservableProperty]
	private Language _currentLanguage;
	
	public List<Language> AllLanguages { get; private set; }
	public List<Language> ActiveLanguages { get; private set; }

	public string? CurrentLanguageCode => CurrentLanguage?.Code.ToString();
	
	
	
	public static Languager Create(LanguageCode currentLanguage, params LanguageCode[] activeLanguages)
	{
		var languager = new Languager
		{
			AllLanguages = Language.AllLanguages,
			ActiveLanguages = new()
		};
		
		// With no codes given, the active set falls back to the SystemDefault and EN entries, in
		// their order within the full list.
		if (activeLanguages.Length == 0)
		{
			languager.ActiveLanguages
				.AddRange(languager.AllLanguages
					.Where(a => a.Code is LanguageCode.SystemDefault or LanguageCode.EN));
		}
		else
		{
			foreach (var activeLanguage in activeLanguages)
			{
				languager.ActiveLanguages.Add(languager.AllLanguages
					.FirstOrDefault(a => a.Code == activeLanguage));
			}
		}
		
		var theLanguage = languager.ActiveLanguages
			.FirstOrDefault(a => a.Code == currentLanguage);
		
		
		
		// The current code must be among the active ones, so a current code missing from
		// activeLanguages throws.
		languager.CurrentLanguage = theLanguage ?? throw new ZenrenexException($"Language with code {currentLanguage} wasn't found in the active languages collection", nameof(Localization.Gen.err_invalidLanguageCode));

		return languager;
	}
	
	public event EventHandler<LanguageChangedArgs>? CurrentLanguageChanged;

	/// <summary>
	/// The generated setter calls this after each change; the assignment in Create fires it before
	/// any handler can subscribe.
	/// </summary>
	partial void OnCurrentLanguageChanged(Language value)
	{
		CurrentLanguageChanged?.Invoke(this, new LanguageChangedArgs(value?.Code));
	}
}
