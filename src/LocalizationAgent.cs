using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace caltevia.empower.Common.Localization
{
  public interface ILanguageGetter
  {
    string LanguageId { get; }
  }

  public interface IResourceFileClass
  {
    string[] Names { get; }
  }

  [System.Serializable]
  public class LocalizationAgent
  {
    public static LocalizationAgent CurrentInstance { get; private set; }
    public CultureInfo CulturInfo { get; private set; }

    private List<string> AllowedUILanguages
    {
      get
      {
        // A new list is built on every read.
        return new List<string>
        {
          "de" ,
          "en" ,
          "fr" ,
          "es" ,
          "zh-Hans" ,
          "zh-CHS" ,
          "ja" ,
          "pt" ,
          "ru" ,
          "it"
        };
      }
    }

    private CultureInfo _currentUiCulture = null;

    /// <summary>
    /// Constructor
    /// </summary>
    public LocalizationAgent()
    {
      CurrentInstance = this;
      // Captured at construction so RestoreCulture can return to the language in effect before
      // Initialize.
      _currentUiCulture = Thread.CurrentThread.CurrentUICulture;
    }

    /// <summary>
    /// Initialize
    /// </summary>
    public void Initialize(ILanguageGetter languageGetter)
    {
      GetEmpowerLanguage(languageGetter);
    }

    /// <summary>
    /// Set empower language
    /// </summary>
    public void SetCurrentThreadCultureFromRegKey()
    {
      try
      {
        // Setting the default as well makes threads created later start with this language; any
        // exception is swallowed and the culture stays as it was.
        Thread.CurrentThread.CurrentUICulture = CulturInfo;
        CultureInfo.DefaultThreadCurrentUICulture = CulturInfo;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Restore initial culture
    /// </summary>
    public void RestoreCulture()
    {
      Thread.CurrentThread.CurrentUICulture = _currentUiCulture;
      CultureInfo.DefaultThreadCurrentUICulture = _currentUiCulture;
    }

    /// <summary>
    /// get Empower language
    /// </summary>
    private void GetEmpowerLanguage(ILanguageGetter languageGetter)
    {
      CulturInfo = Thread.CurrentThread.CurrentUICulture;

      // The two-letter language code is compared, so a region such as "de-AT" is accepted as "de";
      // so is the parent's name, so "zh-CN" is accepted through "zh-Hans".
      if (!AllowedUILanguages.Contains(CulturInfo.TwoLetterISOLanguageName) &&
        !AllowedUILanguages.Contains(CulturInfo.Parent.Name))
      {
        CulturInfo = new CultureInfo("en");
      }
      // A configured language overrides both the system language and the English fallback. An
      // unknown culture name makes the CultureInfo constructor throw.
      string lang = languageGetter.LanguageId;
      if (!string.IsNullOrEmpty(lang))
      {
        CulturInfo = new CultureInfo(lang);
      }
    }


  }
}
