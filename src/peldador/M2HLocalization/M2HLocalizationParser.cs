/*
 * Reads one language's translations from the text file Resources/Localization/<language>.txt
 * (e.g. English.txt). A line "[SESSION]" opens a session; each line "KEY=text" below it adds a
 * translation to that session; blank lines are skipped. A two-character "\n" in a text stays as
 * written (LocalizedSessionHandle turns it into a line break). Load fails when the language has
 * no file.
 */
using System;
using System.Collections.Generic;
using peldador.Utils;
using UnityEngine;

namespace peldador.M2HLocalization {
	public class M2HLocalizationParser : BaseLocalizationParser {
		private const string LOCALIZATION_FOLDER = "Localization";

		private readonly Dictionary<string, Dictionary<string, string>> mSessions = new Dictionary<string, Dictionary<string, string>>();
		private SystemLanguage mSystemLanguage;

		public override bool Load ( SystemLanguage systemLanguage ) {
			mSystemLanguage = systemLanguage;
			mSessions.Clear();
			TextAsset lFile = ResourceLoader.Load<TextAsset>( LOCALIZATION_FOLDER, systemLanguage.ToString(), ResourceLoader.ResourceExtension.Txt );
			if ( lFile == null ) {
				return false;
			}

			Dictionary<string, string> lSession = null;
			foreach ( string lRawLine in lFile.text.Split( '\n' ) ) {
				string lLine = lRawLine.Trim();
				int lSeparator = lLine.IndexOf( '=' );
				if ( lLine.StartsWith( "[" ) && lLine.EndsWith( "]" ) ) {
					lSession = new Dictionary<string, string>();
					mSessions[lLine.Substring( 1, lLine.Length - 2 )] = lSession;
				} else if ( lSession != null && lSeparator > 0 ) {
					lSession[lLine.Substring( 0, lSeparator ).Trim()] = lLine.Substring( lSeparator + 1 ).Trim();
				}
			}
			return true;
		}

		public override string GetText ( string session, string key ) {
			if ( !ContainsKey( session, key ) ) {
				throw new KeyNotFoundException( "No translation " + session + "/" + key + " in " + mSystemLanguage.ToString() + "." );
			}
			return mSessions[session][key];
		}

		public override bool ContainsSession ( string session ) {
			return mSessions.ContainsKey( session );
		}

		public override bool ContainsKey ( string session, string key ) {
			return ContainsSession( session ) && mSessions[session].ContainsKey( key );
		}
	}
}
