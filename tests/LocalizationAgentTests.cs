/*
 * Checks how the localization agent chooses a UI culture, applies it and restores it. Culture
 * settings are static and shared between tests, so each test builds its agent through Agent, which
 * fixes the system language first, and then calls Initialize before applying or restoring.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace caltevia.empower.Common.Localization.Tests
{
  public class LocalizationAgentTests
  {
    class Getter(string languageId) : ILanguageGetter
    {
      public string LanguageId => languageId;
    }

    // An agent constructed while the system UI language is the given one.
    static LocalizationAgent Agent(string system)
    {
      Thread.CurrentThread.CurrentUICulture = new CultureInfo(system);
      // Clearing the default keeps a culture set by an earlier test from reaching the new agent.
      CultureInfo.DefaultThreadCurrentUICulture = null;
      return new LocalizationAgent();
    }

    /// <summary>
    /// A non-empty configured language wins; otherwise a supported system language is kept, so
    /// sv-SE and zh-TW fall back to en.
    /// </summary>
    [Theory]
    [InlineData("de-AT", null, "de-AT")]
    [InlineData("sv-SE", null, "en")]
    [InlineData("de-AT", "fr", "fr")]
    [InlineData("sv-SE", "", "en")]
    [InlineData("ja-JP", null, "ja-JP")]
    [InlineData("zh-CN", null, "zh-CN")]
    [InlineData("zh-TW", null, "en")]
    public void InitializeChoosesLanguage(string system, string configured, string expected)
    {
      var agent = Agent(system);
      agent.Initialize(new Getter(configured));
      Assert.Equal(expected, agent.CulturInfo.Name);
    }

    [Fact]
    public void SetCurrentThreadCultureAppliesChoice()
    {
      var agent = Agent("de-AT");
      agent.SetCurrentThreadCultureFromRegKey();
      Assert.Equal("de-AT", CultureInfo.CurrentUICulture.Name);
      agent.Initialize(new Getter("fr"));
      agent.SetCurrentThreadCultureFromRegKey();
      string later = null;
      // UnsafeStart passes no execution context, so the new thread sees only the default.
      var thread = new Thread(() => later = CultureInfo.CurrentUICulture.Name);
      thread.UnsafeStart();
      thread.Join();
      // The second thread reading fr shows that the default for new threads was set too, not only
      // the current thread.
      Assert.Equal(new[] { "fr", "fr" }, new[] { CultureInfo.CurrentUICulture.Name, later });
    }

    [Fact]
    public void RestoreCultureReturnsToConstructionCulture()
    {
      // The agent built here is expected to become CurrentInstance, which the next lines use.
      Agent("it-IT").Initialize(new Getter("fr"));
      LocalizationAgent.CurrentInstance.SetCurrentThreadCultureFromRegKey();
      LocalizationAgent.CurrentInstance.RestoreCulture();
      Assert.Equal("it-IT", CultureInfo.CurrentUICulture.Name);
      Assert.Equal("it-IT", CultureInfo.DefaultThreadCurrentUICulture.Name);
    }
  }
}
