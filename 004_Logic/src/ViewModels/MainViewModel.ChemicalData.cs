/*
 * Turns one ZENRENEX item and its version into the HTML pages the main view shows. GetChemData
 * fills InfoHtmlContent with identifiers, synonyms, transport codes, CLP and DSD data.
 * GetDistances fills UnikHtmlContent with spill distances, and GetEms fills ImdgHtmlContent with
 * the EmS schedules. CheckB19AndFish sets the B19 properties and stores the B19 and fish-mark
 * flags on the item. Each method reads rows through the given PellatoContext, takes captions from
 * db.GetWord for the chosen language, fills a model, renders it with its template, and builds
 * image paths from _settings.ImagesForHtmlPath.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Logic.Helpers;
using Logic.Processors;
using Microsoft.Extensions.Logging;
using CommunityToolkit.Mvvm.Messaging;
using Data;
using Logic.Config;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Services.Abstractions;
using RuntimeTemplater.Dtos;
using StringPairDto = RuntimeTemplater.Dtos.StringPairDto;
using Logic.HelperModels.Dto;
using Microsoft.EntityFrameworkCore;
using Data.Contexts;
using Logic.Extensions;
using Data.Models;
using System;
using Environment = System.Environment;

namespace Logic.ViewModels;

public partial class MainViewModel : BaseViewModel
{
	/// <summary>
	/// Builds the chemistry view for one ZENRENEX item and stores the rendered HTML in InfoHtmlContent.
	/// A missing Chem row for this version and LatkaId is allowed: chemItem stays null and the CLP
	/// and DSD parts fall back to their not-found texts.
	/// </summary>
	private void GetChemData(PellatoContext db, DecryptableZenrenex item, ZenrenexVersion version, LanguageCode lang, RuleType ruleType, bool hasFishMark, bool isNoTransport)
	{
		// Takes the first Chem row with this version code and LatkaId, or null when there is none;
		// every later use of chemItem goes through ?. so a null row gives empty values.
		var chemItem = db.Chem.Where(a => a.Version == version.Code && a.LatkaId == item.LatkaId).FirstOrDefault();
		// All captions come from the "main" word group in the requested language. The three
		// identifiers are copied from Cas, Einecs and Ecc and stay null without a Chem row.
		MainChemDataModel mainChemDataModel = new MainChemDataModel
		{
			ObecneInfoTitle = db.GetWord("SChemInfoTitle", "main", lang.ToString()),
			CasTitle = db.GetWord("SCAS", "main", lang.ToString()),
			CisloEsTitle = db.GetWord("SECC", "main", lang.ToString()),
			IndexCisloTitle = db.GetWord("SEINECS", "main", lang.ToString()),
			ZnaceniTitle = db.GetWord("SZnaceni", "main", lang.ToString()),
			KlasifikaceTitle = db.GetWord("SKlasifikace", "main", lang.ToString()),

			ZenrenexTitle = db.GetWord("SADR", "main", lang.ToString()),
			ZenrenexTridaTitle = db.GetWord("SClass", "main", lang.ToString()),
			ZenrenexKlasKodTitle = db.GetWord("SClassCode", "main", lang.ToString()),
			ZenrenexObalSkupTitle = db.GetWord("SCaseClass", "main", lang.ToString()),
			ZenrenexKemlKodTitle = db.GetWord("SKemCode", "main", lang.ToString()),
			BrineTroCisloTitle = db.GetWord("SUNNumber", "main", lang.ToString()),

			ClpTitle = db.GetWord("SCLP", "main", lang.ToString()),
			ClpSignalWordTitle = db.GetWord("SSygWord", "main", lang.ToString()),
			ClpHVetyTitle = db.GetWord("SHSentences", "main", lang.ToString()),
			ClpPVetyTitle = db.GetWord("PVety", "main", lang.ToString()),
			ClpEuhVetyTitle = db.GetWord("SEUHSentences", "main", lang.ToString()),
			ClpSeznamPVetTitle = db.GetWord("SPVetyList", "main", lang.ToString()),
			ClpKlasifikaceTitle = db.GetWord("SCLPClass", "main", lang.ToString()),

			DsdTitle = db.GetWord("SDSD", "main", lang.ToString()) + Environment.NewLine + db.GetWord("SDSDLimit", "main", lang.ToString()),
			DsdRVetyTitle = db.GetWord("SRSentences", "main", lang.ToString()),
			DsdSVetyTitle = db.GetWord("SSSentences", "main", lang.ToString()),
			DsdKlasifikaceTitle = db.GetWord("SDSDClass", "main", lang.ToString()),

			Cas = chemItem?.Cas,
			CisloEs = chemItem?.Einecs,
			IndexCislo = chemItem?.Ecc
		};

		#region Synonyms
		// Three separate synonym lists: DSD and CLP lines are joined with Environment.NewLine,
		// ZENRENEX lines with "<br>".
		string dsdSynonyms = "";
		string clpSynonyms = "";
		string zenrenexSynonyms = "";
		// Without a Chem row the loop runs over an empty list and both CLP and DSD synonyms stay
		// empty.
		foreach (ChemSyn? chemSynItem in chemItem != null ? db.ChemSyn.Where(a => a.ChemId == chemItem.Id).ToList() : new List<ChemSyn>())
		{
			// Only synonyms whose Zdroj is 0 to 4 are used; rows with a null or larger Zdroj are
			// skipped.
			if (chemSynItem?.Zdroj != null && chemSynItem != null && chemSynItem?.Zdroj >= 0 && chemSynItem?.Zdroj < 5)
			{
				// zdroj - 1 indexes Constants.SynonymaZdroje, so Zdroj 1 uses entry 0. Zdroj 0
				// passes the filter but matches no branch below, so the index is only used with 1
				// to 4.
				int zdroj = chemSynItem?.Zdroj ?? -1;

				// From version 2013 on, the Zdroj number decides which list a synonym joins; older
				// versions decide by the legal reference found in the name text.
				if (version.Num >= 2013)
				{
					if (chemSynItem?.Zdroj == 4)
					{
						// Zdroj 4 is prepended, so it lands above the Zdroj 2 and 3 entries. For
						// example, a list "A" followed by a Zdroj 4 name "B" becomes "B" plus its
						// suffix, a newline, then "A".
						dsdSynonyms = chemSynItem?.Nazev + Constants.SynonymaZdroje[zdroj - 1] +
							(string.IsNullOrEmpty(dsdSynonyms) ? string.Empty : Environment.NewLine) + dsdSynonyms;
					}
					else if (chemSynItem?.Zdroj == 2 || chemSynItem?.Zdroj == 3)
					{
						// Zdroj 2 and 3 are appended to the DSD list in the order the rows arrive.
						dsdSynonyms = dsdSynonyms + (string.IsNullOrEmpty(dsdSynonyms) ? string.Empty : Environment.NewLine) +
							chemSynItem?.Nazev + Constants.SynonymaZdroje[zdroj - 1];
					}
					else if (chemSynItem?.Zdroj == 1)
					{
						// Zdroj 1 is the only source that goes to the CLP list.
						clpSynonyms = clpSynonyms + (string.IsNullOrEmpty(clpSynonyms) ? string.Empty : Environment.NewLine) +
							chemSynItem?.Nazev + Constants.SynonymaZdroje[zdroj - 1];
					}
				}
				else
				{
					// Every "_(" in the name becomes " (" before matching and display.
					string? name = chemSynItem?.Nazev?.Replace("_(", " (");
					if (!string.IsNullOrEmpty(name))
					{
						// Polish names with "wg 67/548/EWG" are prepended. Because of the else-if,
						// such a name is not also appended by the general "67/548" check.
						if (name.Contains("wg 67/548/EWG") && lang == LanguageCode.PL)
						{
							dsdSynonyms = name + (string.IsNullOrEmpty(dsdSynonyms) ? string.Empty : Environment.NewLine) + dsdSynonyms;
						}
						else if (name.Contains("67/548"))
						{
							dsdSynonyms = dsdSynonyms + (string.IsNullOrEmpty(dsdSynonyms) ? string.Empty : Environment.NewLine) + name;
						}

						// These checks are independent ifs, so a name that contains several of the
						// markers is added once for each match.
						if (name.Contains("369/2005"))
						{
							dsdSynonyms = dsdSynonyms + (string.IsNullOrEmpty(dsdSynonyms) ? string.Empty : Environment.NewLine) + name;
						}
						if (name.Contains("163/2001 Z.z."))
						{
							dsdSynonyms = dsdSynonyms + (string.IsNullOrEmpty(dsdSynonyms) ? string.Empty : Environment.NewLine) + name;
						}
						// Names citing 1272/2008 in either spelling go to the CLP list; everything
						// else matched above goes to the DSD list.
						if (name.Contains("1272/2008/ES"))
						{
							clpSynonyms = clpSynonyms + (string.IsNullOrEmpty(clpSynonyms) ? string.Empty : Environment.NewLine) + name;
						}
						if (name.Contains("1272/2008/WE"))
						{
							clpSynonyms = clpSynonyms + (string.IsNullOrEmpty(clpSynonyms) ? string.Empty : Environment.NewLine) + name;
						}
					}
				}
			}
		}

		// The ZENRENEX synonyms list the item's name in every language of Language.AllLanguages. They
		// are joined with "<br>" because this string goes into HTML as markup, unlike the CLP and
		// DSD strings, which use Environment.NewLine.
		foreach (var lang1 in Language.AllLanguages.Where(a => a.Code != LanguageCode.SystemDefault))
		{
			zenrenexSynonyms = zenrenexSynonyms + (string.IsNullOrEmpty(zenrenexSynonyms) ? string.Empty : "<br>") + item.GetFullNameByLang(Cryptor, lang1.Code) + $" (dle ZENRENEX {version.Code} {lang1.Code})";
		}

		// Assigned only after both loops finish, because the strings are rebuilt by concatenation.
		mainChemDataModel.ZenrenexSynonyms = zenrenexSynonyms;
		mainChemDataModel.ClpSynonyms = clpSynonyms;
		mainChemDataModel.DsdSynonyms = dsdSynonyms;
		#endregion Synonyms

		#region Transport data
		// p3bStr joins the translated P3b parts on one line with spaces; labelP3b gives each part
		// its own line of hint text.
		string? p3bStr = "";
		string? labelP3b = "";
		foreach (var p3b in Splitter.GetP3bItems(item?.P3b))
		{
			p3bStr = p3bStr + (string.IsNullOrEmpty(p3bStr) ? "" : " ") + db.TranslateConjunctions(p3b, "main", lang.ToString());
			// The "{--or--}" token gets its translated conjunction as its hint line instead of a
			// class-code hint.
			if (p3b == "{--or--}")
			{
				labelP3b = labelP3b + (string.IsNullOrEmpty(labelP3b) ? "" : Environment.NewLine) + db.TranslateConjunctions(p3b, "main", lang.ToString());
			}
			else
			{
				// Every other part is explained by GetClassCodeHint together with the item's class
				// P3a.
				labelP3b = labelP3b + (string.IsNullOrEmpty(labelP3b) ? "" : Environment.NewLine) + GetClassCodeHint(db, item!.P3a, p3b, version, lang);
			}
		}

		mainChemDataModel.ZenrenexTrida = item!.P3a;
		mainChemDataModel.ZenrenexKlasKod = p3bStr;
		mainChemDataModel.ZenrenexKlasKodHint = labelP3b;
		mainChemDataModel.ZenrenexObalSkup = item.P4;
		mainChemDataModel.ZenrenexKemlKod = item.P20;
		// The hazard number P20 gets its tooltip from GetHazardNumberTip for this language and
		// version.
		mainChemDataModel.ZenrenexKemlKodHint = GetHazardNumberTip(item.P20, lang, version);
		mainChemDataModel.BrineTroCislo = item.Un;

		// Only the first tuple element, the sign DTOs, is used here; isNoTransport is passed on to
		// the sign selection.
		var signsTuple = SafetySigns.GetSignsAndNotes(db, _settings.ImagesForHtmlPath.Value, version, item!, lang, isNoTransport);
		var safetySignDtos = signsTuple.Item1;

		mainChemDataModel.ZenrenexZnackyImagePaths.AddRange(safetySignDtos.Select(a => a.ImagePath));
		#endregion Transport data

		#region CLPcolor
		// CLP counts as found when any one of the five CLP fields has text; with no Chem row all
		// are null and ClpFound is false.
		mainChemDataModel.ClpFound = !(string.IsNullOrEmpty(chemItem?.ClpSymbol)
			&& string.IsNullOrEmpty(chemItem?.ClpKlas)
			&& string.IsNullOrEmpty(chemItem?.ClpH)
			&& string.IsNullOrEmpty(chemItem?.ClpEuh)
			&& string.IsNullOrEmpty(chemItem?.ClpSyg));

		if (mainChemDataModel.ClpFound)
		{
			// Strips the "@", "#" and one more marker character, then splits ClpKlas into one
			// classification per line.
			var splittedClpKlast = Common.Split(
				chemItem?.ClpKlas?.Replace("@", "")?.Replace("#", "")?.Replace("�", "") ?? "", new string[] { Environment.NewLine });
			List<string> klasKodList = new List<string>();
			foreach (string itemClpKlas in splittedClpKlast)
			{
				// Each line is expected as "class;value". Lines with fewer than two parts are
				// logged and left out of the table.
				string[] splittedItemClpKlast = Common.Split(itemClpKlas, new char[] { ';' });
				if (splittedItemClpKlast.Length < 2)
					_logger.LogWarning("Clp item doesn't have enough parts");
				else
				{
					var clpKlasMain = splittedItemClpKlast[0];
					string itemValueText = splittedItemClpKlast[1].Trim();
					// The first part, after ZrusPoznamky, is the key for both the CLP_KLAS lookup
					// and the ChemKlas.Trida match.
					string itemlookup = ZrusPoznamky(clpKlasMain);
					string itemDescription = db.GetLookup(itemlookup, "CLP_KLAS", version.Code, lang.ToString());
					var chemKlas = db.ChemKlas.FirstOrDefault(a => a.Trida == itemlookup);
					// Collects each distinct pictogram code once, in first-seen order; these codes
					// are used only when ClpSymbol is empty.
					if (chemKlas != null && !string.IsNullOrEmpty(chemKlas.Kod) && !klasKodList.Contains(chemKlas.Kod))
						klasKodList.Add(chemKlas.Kod);
					mainChemDataModel.ClpKlasifikaceItems.Add(new StringQuadDto
					{
						ValueOne = UpravPoznText(clpKlasMain) ?? "",
						ValueTwo = itemValueText ?? "",
						Description = itemDescription ?? "",
						Hint = ""
					});
				}
			}
			// Space-separated symbols become slash-separated; for example, "GHS02 GHS07" becomes
			// "GHS02/GHS07".
			var clpSymbol = chemItem?.ClpSymbol?.Replace(' ', '/');
			if (string.IsNullOrEmpty(clpSymbol))
			{
				clpSymbol = string.Join("/", klasKodList);
			}
			if (!string.IsNullOrEmpty(clpSymbol))
			{
				// GHS07 is dropped when GHS06 is present; for example, "GHS06/GHS07" becomes
				// "GHS06/" before splitting.
				if (clpSymbol.Contains("GHS06") && clpSymbol.Contains("GHS07")) clpSymbol = clpSymbol.Replace("GHS07", "");
				foreach (var itemClpSymbol in Common.Split(clpSymbol!, new char[] { '/' }).ToList())
				{
					// Each symbol maps to "<symbol>.gif" in the HTML images folder.
					string? fullImageName = Path.Combine(_settings.ImagesForHtmlPath.Value, itemClpSymbol + ".gif");
					mainChemDataModel.ClpZnackyImagePaths.Add(fullImageName ?? "");
				}
			}
			else
			{
				_logger.LogWarning("Clp symbol is empty. Can't create CLP znaceni");
			}
			var rt1 = chemItem?.ClpSyg;
			// The two known stored signal words (compared in lower case) become the word keys
			// SWarn and SDanger; any other value is passed to GetWord unchanged.
			if (rt1?.ToLower() == "varování")
				rt1 = "SWarn";
			else if (rt1?.ToLower() == "nebezpečí")
				rt1 = "SDanger";
			mainChemDataModel.ClpSignalWord = db.GetWord(rt1, "main", lang.ToString());
			// H sentences are built from both ClpH and the raw ClpKlas text, while EUH sentences
			// use ClpEuh alone.
			mainChemDataModel.ClpHVety = GetHVety(db, chemItem?.ClpH, chemItem?.ClpKlas, version, lang);
			mainChemDataModel.ClpEuhVety = GetEuhVety(db, chemItem?.ClpEuh, version, lang);
		}
		else
		{
			// isK is true only when the trimmed ClpInfo equals that exact sentence.
			bool isK = chemItem?.ClpInfo?.Trim() == "Klasifikaci nelze jednoznačně stanovit";
			// The HP text is chosen when Hp is "1", when the UN number is in
			// Constants.B19MattersZenrenex, or when ClpInfo states that the classification cannot be
			// determined.
			var nfDbWord = item.Hp == "1" || Constants.B19MattersZenrenex.Contains(item.Un) || isK ? "SNoChemDataHP" : "SNoChemData";
			mainChemDataModel.ClpNotFoundText = db.GetWord(nfDbWord, "main", lang.ToString());
		}
		#endregion CLPcolor

		// From version 2019 on, the DSD part is switched off and none of its fields are filled.
		bool isHigherVersionThan2019 = version.Num >= 2019;
		
		if (isHigherVersionThan2019)
			mainChemDataModel.DsdEnabled = false;
		else
		{
			mainChemDataModel.DsdEnabled = true;
			// DSD data counts as found when a symbol or a classification is present.
			mainChemDataModel.DsdFound = !string.IsNullOrEmpty(chemItem?.DsdSymbol) || !string.IsNullOrEmpty(chemItem?.DsdKlas);
			if (mainChemDataModel.DsdFound)
			{
				// Each line of DsdKlas becomes one row of DsdKlasifikaceItems.
				string[] rVetaArr = Common.Split(chemItem?.DsdKlas ?? "", new string[] { Environment.NewLine });

				foreach (string rVetaStr in rVetaArr)
				{
					// "-" and "," are treated as ";" separators. Empty parts are removed before
					// trimming, so a part made only of spaces stays as an empty string.
					string[] rVetaParts = Common.Split(rVetaStr.Replace("-", ";").Replace(",", ";"), new char[] { ';' })
	                    .Where(a => !string.IsNullOrEmpty(a))
	                    .Select(a => a.Trim())
	                    .ToArray();

					List<StringPairDto> rVetaDtoList = new List<StringPairDto>();
					foreach (string rVeta in rVetaParts)
					{
						string rVetaName;
						string rVetaText;
						// Hazard symbol letters (compared in lower case) are shown as they are,
						// with no sentence text.
						if (new string[] { "c", "e", "f", "f+", "n", "o", "t", "t+", "xi", "xn" }.Contains(rVeta.ToLower()))
						{
							rVetaName = rVeta;
							rVetaText = "";
						}
						else
						{
							// klasifikace uvedena jen cislem bez R se bere jako R veta
							rVetaName = (Common.Substring(rVeta, 0, 1) == "R" || Common.Substring(rVeta, 0, 4) == "Carc" || Common.Substring(rVeta, 0, 4) == "Muta") ? rVeta : "R" + rVeta;
							// For example, "22" becomes "R22", while "R22" or a "Carc..." entry is
							// kept as is; its text comes from GetVetyHint.
							rVetaText = GetVetyHint(db, rVetaName, "", version, lang);
						}
						rVetaDtoList.Add(new StringPairDto(rVetaName ?? "", rVetaText ?? ""));
					}
					mainChemDataModel.DsdKlasifikaceItems.Add(rVetaDtoList);
				}

				// DsdSymbol holds symbols separated by spaces, for example "T+ N".
				string[] symbolyArray = Logic.Helpers.Common.Split(chemItem?.DsdSymbol ?? "", new char[] { ' ' });

				foreach (string symbolItem in symbolyArray)
				{
					string symbol = symbolItem;
					string symbolLabel = symbol;

					string dsdKlas = chemItem?.DsdKlas ?? "";
					// For CMR classifications, an Xn or Xi symbol gets no label unless the DsdKlas
					// text itself contains "Xn" or "Xi" (case-sensitive).
					if (dsdKlas.Contains("Carc. Cat.") || dsdKlas.Contains("Muta. Cat.") || dsdKlas.Contains("Repr. Cat."))
					{
						if ((!dsdKlas.Contains("Xn") && symbol == "Xn") || (!dsdKlas.Contains("Xi") && symbol == "Xi"))
						{
							symbolLabel = null;
						}
						else symbolLabel = GetChemLabel(db, symbol, lang);
					}
					else symbolLabel = GetChemLabel(db, symbol, lang);

					// The label is taken before the symbol is lowercased, because GetChemLabel
					// matches the original case.
					string sl = symbolLabel;

					// "+" becomes "i", so "T+" becomes "ti" and uses "ti2009.gif". Symbols outside
					// the allowed list get no image.
					symbol = symbol.ToLower().Replace("+", "i");
					List<string> allowedSymbols = new List<string> { "c", "e", "f", "fi", "n", "o", "t", "ti", "x", "xn", "xi" };
					if (allowedSymbols.Contains(symbol))
					{
						var fullImageName = Path.Combine(_settings.ImagesForHtmlPath.Value, symbol.ToLower() + "2009.gif");
						mainChemDataModel.DsdZnackyImagePaths.Add(new StringPairDto { Value = fullImageName ?? "", Description = sl ?? "" });
					}
				}

				if (!string.IsNullOrEmpty(chemItem?.DsdSymbol) || !string.IsNullOrEmpty(chemItem?.DsdKlas))
				{
					// R and S sentences are listed from the hyphen-separated DsdR and DsdS codes
					// through GetHtmlVety.
					mainChemDataModel.DsdRVety = GetHtmlVety(db, chemItem?.DsdR, "R", lang);

					if (mainChemDataModel.DsdRVety.Count == 0) db.GetWord("SRSentences", "main", lang.ToString());
					mainChemDataModel.DsdSVety = GetHtmlVety(db, chemItem?.DsdS, "S", lang);

					if (mainChemDataModel.DsdSVety.Count == 0) db.GetWord("SRSentences", "main", lang.ToString());
				}
				else
				{
					bool isK = chemItem?.ClpInfo?.Trim() == "Klasifikaci nelze jednoznačně stanovit";
					var nfDsdWord = item.Hp == "1" || Constants.B19MattersZenrenex.Contains(item.Un) || isK ? "SNoChemDataHP" : string.IsNullOrEmpty(chemItem?.Einecs) ? "SNoChemData" : "SNoInfo";
					db.GetWord(nfDsdWord, "main", lang.ToString());
				}
			}
			else
			{
				bool isK = chemItem?.ClpInfo?.Trim() == "Klasifikaci nelze jednoznačně stanovit";
				// The not-found key is SNoChemDataHP in the same cases as for CLP. Otherwise it is
				// SNoChemData when there is no EINECS number and SNoInfo when there is one.
				var nfDsdWord = item.Hp == "1" || Constants.B19MattersZenrenex.Contains(item.Un) || isK ? "SNoChemDataHP" : string.IsNullOrEmpty(chemItem?.Einecs) ? "SNoChemData" : "SNoInfo";
				mainChemDataModel.DsdNotFoundText = db.GetWord(nfDsdWord, "main", lang.ToString());
			}
		}

		// The page is rendered once, after every part of the model has been filled.
		var html = new MainChemDataTemplate(mainChemDataModel).Transform();
		InfoHtmlContent = html;
    }

	/// <summary>
	/// Builds the spill-distance page for one UN number from the Distances row of this version,
	/// with captions from the "dist" word group.
	/// </summary>
	private void GetDistances(PellatoContext db, ICryptor cryptor, string un, ZenrenexVersion version, LanguageCode lang)
	{
		MainDistancesModel mainDistancesModel = new MainDistancesModel
		{
			SmallPillsTitle = db.GetWord("SSmallSpills", "dist", lang.ToString()),
			SmallPillsInfoTitle = db.GetWord("SSmallSpillsInfo", "dist", lang.ToString()),
			LargePillsTitle = db.GetWord("SLargeSpills", "dist", lang.ToString()),
			LargePillsInfoTitle = db.GetWord("SLargeSpillsInfo", "dist", lang.ToString()),
			FirstTitle = db.GetWord("SFirst", "dist", lang.ToString()),
			ThenTitle = db.GetWord("SThen", "dist", lang.ToString()),
			DayTitle = db.GetWord("SDay", "dist", lang.ToString()),
			NightTitle = db.GetWord("SNight", "dist", lang.ToString()),
			KmTitle = db.GetWord("SKm", "dist", lang.ToString()),
		};


		// Only the first row matching both the version code and the UN number is used.
		var distItem = db.Distances.FirstOrDefault(a => a.Version == version.Code && a.Un == un);
		if (distItem != null)
		{
			mainDistancesModel.Sim = distItem.Sim;
			mainDistancesModel.Spdm = distItem.Spdm;
			mainDistancesModel.Spnm = distItem.Spnm;
			mainDistancesModel.Lim = distItem.Lim;
			mainDistancesModel.Lpdm = distItem.Lpdm;
			mainDistancesModel.Lpnm = distItem.Lpnm;
		}
		else
		{
			// Without a row, all six distance fields show the same SNotNoted word.
			var nn = db.GetWord("SNotNoted", "dist", lang.ToString());
			mainDistancesModel.Sim = nn;
			mainDistancesModel.Spdm = nn;
			mainDistancesModel.Spnm = nn;
			mainDistancesModel.Lim = nn;
			mainDistancesModel.Lpdm = nn;
			mainDistancesModel.Lpnm = nn;
		}

		var dir = _settings.ImagesForHtmlPath.Value;
		// The language suffix is empty for CZ and "_" plus the lowercase code otherwise, for
		// example "_pl" for PL.
		string lg = lang == LanguageCode.CZ ? "" : "_" + lang.ToString().ToLower();

		// distItem may be null here; GetDistancesBase64 receives it as is, together with the
		// suffix.
		mainDistancesModel.Bv3ImageBase64 = GetDistancesBase64(db, distItem, lg, lang);
		// The protective-distance text comes from the ZENRENEX text "ochr.vzd" for this version
		// and language.
		string htmVzd = Helpers.ZenrenexTexts.GetZenrenexText("ochr.vzd", "", version, lang);
		mainDistancesModel.OchrVzdContent = htmVzd;

		var unikDocHtml = new MainDistancesTemplate(mainDistancesModel).Transform();
		UnikHtmlContent = unikDocHtml;
    }

	/// <summary>
	/// Renders the IMDG EmS schedules (for example "F-E, S-D") into the IMDG page: the F- code heads the
	/// fire table and the S- code the spillage table, each with its schedule's title, item texts (stored
	/// encrypted) and UN list from the Ems tables of the version, and the EmsVety captions. A flagged
	/// row shows where the schedule has that item; anything missing stays empty.
	/// </summary>
	private void GetEms(PellatoContext db, string ems, ZenrenexVersion version, LanguageCode lang)
	{
		// Codes are split on commas, trimmed, and empty entries dropped; a null ems gives no
		// codes, so f and s become empty.
		var codes = (ems ?? "").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
		// For "F-E, S-D", f is "F-E" and s is "S-D". StartsWith is case-sensitive and only the
		// first code of each letter is used.
		string f = codes.FirstOrDefault(a => a.StartsWith('F')) ?? "";
		string s = codes.FirstOrDefault(a => a.StartsWith('S')) ?? "";
		// schedules is a query, not a list; the two queries below each run it again as part of
		// their own SQL.
		var schedules = db.Ems.Where(a => a.Version == version.Code && (a.Kod == f || a.Kod == s));
		var titles = (from e in schedules
			from t in db.EmsTexty.Where(a => a.EmsId == e.Id && a.Lang == lang.ToString())
			select new { e.Kod, t.Text }).ToList();
		// DefaultIfEmpty keeps items that have no text in this language; their Text is null and
		// Text() turns that into "".
		var items = (from e in schedules
			from p in db.EmsPolozky.Where(a => a.EmsId == e.Id)
			from t in db.EmsPolozkyTexty.Where(a => a.EmsPolozkaId == p.Id && a.Lang == lang.ToString()).DefaultIfEmpty()
			select new { e.Kod, p.Cislo, p.Forma, p.Un, t.Text }).ToList();
		// Captions are loaded for every EmsVety row and are not filtered by version.
		var captions = (from v in db.EmsVety
			from t in db.EmsVetyTexty.Where(a => a.EmsVetaId == v.Id && a.Lang == lang.ToString())
			select new { v.Kod, t.Text }).ToList();

		string Title(string kod) => titles.FirstOrDefault(a => a.Kod == kod)?.Text ?? "";
		string Caption(string kod) => captions.FirstOrDefault(a => a.Kod == kod)?.Text ?? "";
		// forma defaults to null, so a call without it matches only items whose Forma compares
		// equal to null.
		bool Has(string kod, int n, int? forma = null) => items.Any(a => a.Kod == kod && a.Cislo == n && a.Forma == forma);
		string Text(string kod, int n, int? forma = null)
		{
			var text = items.FirstOrDefault(a => a.Kod == kod && a.Cislo == n && a.Forma == forma)?.Text;
			// Item texts are stored encrypted and decrypted with Cryptor; a null or empty text
			// returns "" without calling Decrypt.
			return string.IsNullOrEmpty(text) ? "" : Cryptor.Decrypt(text);
		}
		// The UN list comes from the Un column of item 13, whatever its Forma.
		string UnList(string kod) => items.FirstOrDefault(a => a.Kod == kod && a.Cislo == 13)?.Un ?? "";

		// Items 2 and 5 of both schedules (and Leak 2) get only a caption; item 8 form 1 is only a
		// flag.
		var model = new MainEmsModel
		{
			FireTitle1 = Caption("FireTitle1"),
			FireTitle2 = f,
			FireTitle3 = Title(f),
			FireTyp1Title = Caption("FireTyp1Title"),
			FireTyp1 = Text(f, 1),
			FireTyp2Title = Caption("FireTyp2Title"),
			FireTyp3Title = Caption("FireTyp3Title"),
			FireTyp3 = Text(f, 3),
			FireTyp4Title = Caption("FireTyp4Title"),
			FireTyp4 = Text(f, 4),
			FireTyp5Title = Caption("FireTyp5Title"),
			FireTyp5 = Text(f, 5),
			FireTyp8Title = Caption("FireTyp8Title"),
			FireTyp8OneEnabled = Has(f, 8, 1),
			FireTyp8TwoEnabled = Has(f, 8, 2),
			FireTyp8Two = Text(f, 8, 2),
			FireTyp9Title = Caption("FireTyp9Title"),
			FireTyp9One = Text(f, 9, 1),
			FireTyp9Two = Text(f, 9, 2),
			FireTyp9Three = Text(f, 9, 3),
			FireTyp10Title = Caption("FireTyp10Title"),
			FireTyp10One = Text(f, 10, 1),
			FireTyp10Two = Text(f, 10, 2),
			FireTyp10Three = Text(f, 10, 3),
			FireTyp11Enabled = Has(f, 11),
			FireTyp11Title = Caption("FireTyp11Title"),
			FireTyp12Enabled = Has(f, 12),
			FireTyp12Title = Caption("FireTyp12Title"),
			FireTyp13Title = Caption("FireTyp13Title"),
			FireTyp13UnList = UnList(f),
			FireTyp13 = Text(f, 13),
			LeakTitle1 = Caption("LeakTitle1"),
			LeakTitle2 = s,
			LeakTitle3 = Title(s),
			LeakTyp1Title = Caption("LeakTyp1Title"),
			LeakTyp1 = Text(s, 1),
			LeakTyp2Title = Caption("LeakTyp2Title"),
			LeakTyp3Title = Caption("LeakTyp3Title"),
			LeakTyp3One = Text(s, 3, 1),
			LeakTyp3Two = Text(s, 3, 2),
			LeakTyp4Title = Caption("LeakTyp4Title"),
			LeakTyp4One = Text(s, 4, 1),
			LeakTyp4Two = Text(s, 4, 2),
			LeakTyp5Title = Caption("LeakTyp5Title"),
			LeakTyp13Title = Caption("LeakTyp13Title"),
			LeakTyp13UnList = UnList(s),
			LeakTyp13 = Text(s, 13),
			LeakTyp18Enabled = Has(s, 18),
			LeakTyp18Title = Caption("LeakTyp18Title"),
			LeakTyp18SubTitle = Caption("LeakTyp18SubTitle"),
			LeakTyp18 = Text(s, 18),
		};
		// The rendered HTML replaces ImdgHtmlContent on every call.
		ImdgHtmlContent = new MainEmsTemplate(model).Transform();
	}

	/// <summary>
	/// Computes the B19 state of the item and copies it into the view's B19 properties and onto the
	/// item.
	/// </summary>
	private void CheckB19AndFish(PellatoContext db, DecryptableZenrenex item, ZenrenexVersion version, LanguageCode lang)
    {
        // All five values are computed before the branch; description, accent and tooltip are used
        // only when hasB19 is true.
        bool hasB19 = B19.HasB19(db, item, version);

        bool hasFishMark = B19.HasFishMark(db, item, version);
        string desc = B19.GetB19Description(db, item, version, lang);
        bool isDescAccented = B19.IsB19DescriptionAccented(db, item, version);
        string tip = B19.GetB19Tooltip(db, item, version, lang);

        B19Enabled = hasB19;
        if (hasB19)
        {
            B19Desc = desc;
            B19DescAccented = isDescAccented;
            B19Tip = tip;
		}
		else
		{
			// Without B19, description and tooltip are cleared so nothing from a previous item
			// remains shown.
			B19Desc = null;
			B19DescAccented = false;
			B19Tip = null;
		}

		// Stores both flags on the item after the view properties are set.
		item.SetB19AndFishMark(hasB19, hasFishMark);
    }

    /// <summary>
    /// Maps a DSD symbol, case-sensitively, to its word key in the "incode" group. For example,
    /// "Xn" gives SChemXnLabel, while "xn" or an unknown symbol returns "" without a lookup.
    /// </summary>
    private string GetChemLabel(PellatoContext db, string text, LanguageCode lang)
    {
        string? dbWord = null;
        switch (text)
        {
            case "F":
                dbWord = "SChemFLabel";
                break;
            case "F+":
                dbWord = "SChemFPlusLabel";
                break;
            case "E":
                dbWord = "SChemELabel";
                break;
            case "O":
                dbWord = "SChemOLabel";
                break;
            case "T":
                dbWord = "SChemTLabel";
                break;
            case "T+":
                dbWord = "SChemTPlusLabel";
                break;
            case "C":
                dbWord = "SChemCLabel";
                break;
            case "Xn":
                dbWord = "SChemXnLabel";
                break;
            case "Xi":
                dbWord = "SChemXiLabel";
                break;
            case "N":
                dbWord = "SChemNLabel";
                break;
        }
        if (dbWord == null)
            return "";
        return db.GetWord(dbWord, "incode", lang.ToString());
    }
    
    /// <summary>
    /// Splits the code string on "-", removes parentheses, and prefixes typ, so "22-(36)" with typ
    /// "R" gives R22 and R36. Any typ other than "R" reads the S tables.
    /// </summary>
    private List<StringPairDto> GetHtmlVety(PellatoContext db, string? text, string typ, LanguageCode lang)
    {
        var concernedCodes = Common.Split(text, new char[] { '-' });
        List<StringPairDto> list = new List<StringPairDto>();
        foreach (string code in concernedCodes)
        {
            string tmpHtmlVeta = code.Replace("(", "").Replace(")", "");

            IQueryable<string?> item;
            if (typ == "R")
                item = (db.Rvety).Join(db.RvetyTexty, rVeta => rVeta.Id, rVetaText => rVetaText.RvetaId, (rVeta, rVetaText) => new { rVeta.Kod, rVetaText.Lang, rVetaText.Text })
                    .Where(a => a.Kod == typ + tmpHtmlVeta && a.Lang == lang.ToString()).Select(a => a.Text);
            else
                item = (db.Svety).Join(db.SvetyTexty, sVeta => sVeta.Id, sVetaText => sVetaText.SvetaId, (sVeta, sVetaText) => new { sVeta.Kod, sVetaText.Lang, sVetaText.Text })
                     .Where(a => a.Kod == typ + tmpHtmlVeta && a.Lang == lang.ToString()).Select(a => a.Text);

            // One database query runs per code; a code with no text in this language is kept with
            // an empty description.
            list.Add(new StringPairDto(typ + tmpHtmlVeta, item.FirstOrDefault() ?? ""));
        }

        return list;
    }
}
