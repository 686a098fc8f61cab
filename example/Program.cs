using System;
using System.Globalization;
using caltevia.empower.Common.Localization;

var agent = new LocalizationAgent();
agent.Initialize(new ArgumentLanguage(args.Length > 0 ? args[0] : null));
Console.WriteLine(agent.CulturInfo.Name);
agent.SetCurrentThreadCultureFromRegKey();
Console.WriteLine(CultureInfo.CurrentUICulture.Name);
LocalizationAgent.CurrentInstance.RestoreCulture();
Console.WriteLine(CultureInfo.CurrentUICulture.Name);

/// <summary>
/// The caller's configured language, taken from the first command-line argument
/// </summary>
class ArgumentLanguage(string languageId) : ILanguageGetter
{
  public string LanguageId => languageId;
}
