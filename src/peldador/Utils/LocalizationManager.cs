/*
 * Holds the process-wide translation state and answers text lookups. Load or LoadWithoutFallback
 * must run first, because every other method reads the static parsers they create. With a
 * fallback, lookups try the device language and then the fallback language. GetSession hands this
 * choice to a LocalizedSessionHandle, which does the per-key lookup.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace peldador.Utils {
	public static class LocalizationManager {
		private static BaseLocalizationParser sFallbackLocalizationParser;
		private static BaseLocalizationParser sCurrentLocalizationParser;
		private static bool mHasCurrentLanguageTranslated;
		private static bool mUsesFallback;

		/// <summary>
		/// The fallback defaults to English and must load, or InvalidOperationException is thrown.
		/// The device language from Application.systemLanguage may fail to load; that outcome is
		/// only recorded.
		/// </summary>
		public static void Load<TLocalizationParser>( [Optional, DefaultParameterValue( SystemLanguage.English )] SystemLanguage fallbackLanguage ) where TLocalizationParser : BaseLocalizationParser, new() {
			mUsesFallback = true;
			sFallbackLocalizationParser = new TLocalizationParser();
			sCurrentLocalizationParser = new TLocalizationParser();

			//Carregando a lingua fallback
			bool sucess = sFallbackLocalizationParser.Load( fallbackLanguage );
			if ( !sucess ) {
				throw new System.InvalidOperationException( "A língua " + fallbackLanguage.ToString() + " é um fallback e precisa ter uma versão traduzida!" );
			}

			//Carregando a lingua atual
			SystemLanguage lCurrentSystemLanguage = Application.systemLanguage;
			mHasCurrentLanguageTranslated = sCurrentLocalizationParser.Load( lCurrentSystemLanguage );
		}

		/// <summary>
		/// Uses the device language alone, and no fallback is consulted later.
		/// </summary>
		public static void LoadWithoutFallback<TLocalizationParser>() where TLocalizationParser : BaseLocalizationParser, new() {
			mUsesFallback = false;
			sCurrentLocalizationParser = new TLocalizationParser();

			//Carregando a lingua atual
			SystemLanguage lCurrentSystemLanguage = Application.systemLanguage;
			mHasCurrentLanguageTranslated = sCurrentLocalizationParser.Load( lCurrentSystemLanguage );
		}

		public static string GetText ( string session, string key ) {
			LocalizedSessionHandle lSessionHandle = GetSession(session);
			return lSessionHandle.GetText( key );
		}

		/// <summary>
		/// Looks up each key in the same session and joins the results with
		/// ConcatenateWithLineBreaks; a key with no text adds an empty string.
		/// </summary>
		public static string GetConcatenatedTexts ( string session, params string[] keys ) {
			string[] lTexts = new string[keys.Length];
			for ( int i = 0; i < keys.Length; i++ ) {
				lTexts[i] = GetText( session, keys[i] );
			}
			return lTexts.ConcatenateWithLineBreaks();
		}

		public static LocalizedSessionHandle GetSession ( string session ) {
			if ( mUsesFallback ) {
				// Passing null as the current parser when the device language did not load makes
				// the handle go straight to the fallback (or, without one, give empty text).
				return new LocalizedSessionHandle( session, sFallbackLocalizationParser, mHasCurrentLanguageTranslated ? sCurrentLocalizationParser : null );
			} else {
				return new LocalizedSessionHandle( session, mHasCurrentLanguageTranslated ? sCurrentLocalizationParser : null );
			}
		}

		/// <summary>
		/// Checks the current parser first, and checks the fallback only when one is in use.
		/// </summary>
		public static bool ContainsSession(String session) {
			bool containsSession = mHasCurrentLanguageTranslated && sCurrentLocalizationParser.ContainsSession( session );
			if ( !containsSession && mUsesFallback ) {
				containsSession = sFallbackLocalizationParser.ContainsSession( session );
			}
			return containsSession;
		}

		public static bool ContainsKey(String session, String key) {
			bool containsKey = mHasCurrentLanguageTranslated && sCurrentLocalizationParser.ContainsSession( session ) && sCurrentLocalizationParser.ContainsKey( session, key );
			if ( !containsKey && mUsesFallback ) {
				containsKey = sFallbackLocalizationParser.ContainsSession( session ) && sFallbackLocalizationParser.ContainsKey( session, key );
			}
			return containsKey;
		}

		public static SystemLanguage CurrentLanguage {
			get { return Application.systemLanguage; }
		}

	}

}
