/*
 * Reads translations from a LocalizationFileScriptableObject asset fetched through ResourceLoader,
 * with "Locale" and the language name as arguments. Load must succeed before any lookup, since
 * every lookup reads the loaded file. Sessions and translations are matched by exact,
 * case-sensitive Name, and the first match is taken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils {
	internal class UnityAssetLocalizationParser : BaseLocalizationParser {

		private LocalizationFileScriptableObject mLocalizationFile;
		private SystemLanguage mSystemLanguage;

		public override bool Load ( SystemLanguage systemLanguage ) {
			mLocalizationFile = ResourceLoader.Load<LocalizationFileScriptableObject>( "Locale", systemLanguage.ToString(), ResourceLoader.ResourceExtension.Asset );
			mSystemLanguage = systemLanguage;
			// Success means only that an asset came back; its contents are not inspected.
			return mLocalizationFile != null;
		}

		public override string GetText ( string session, string key ) {
			LocalizedSessionSerializable lSession = GetSession( session );
			// GetText and ContainsKey throw KeyNotFoundException when GetSession yields null, so
			// callers ask ContainsSession first. GetText also throws for a missing key instead of
			// returning empty text.
			if ( lSession == null ) {
				throw new KeyNotFoundException( "Não foi possível achar a sessão de nome " + session + ", lingua = " + mSystemLanguage.ToString() + " !" );
			}

			TranslationSerializable lTranslation = GetTranslation( lSession, key );
			if ( lTranslation == null ) {
				throw new KeyNotFoundException( "Não foi possível achar a tradução de nome na  " + key + ", lingua = " + mSystemLanguage.ToString() + " !" );
			}

			return lTranslation.Value;
		}

		public override bool ContainsSession ( string session ) {
			return GetSession( session ) != null;
		}

		public override bool ContainsKey ( string session, string key ) {
			LocalizedSessionSerializable lSession = GetSession( session );
			if ( lSession == null ) {
				throw new KeyNotFoundException( "Não foi possível achar a sessão de nome " + session + ", lingua = " + mSystemLanguage.ToString() + " !" );
			}

			TranslationSerializable lTranslation = GetTranslation( lSession, key );
			return lTranslation != null;
		}

		private LocalizedSessionSerializable GetSession ( string session ) {
			return mLocalizationFile.Sessions.First( lSession => lSession.Name.Equals( session ) );
		}

		private TranslationSerializable GetTranslation ( LocalizedSessionSerializable session, string key ) {
			return session.Translations.First( translation => translation.Name.Equals( key ) );
		}
	}
}
