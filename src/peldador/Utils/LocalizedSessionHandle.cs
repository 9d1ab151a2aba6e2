/*
 * Looks up keys within one named session, preferring the current-language parser. When the handle
 * was built with a fallback, it falls back to the fallback parser. The internal constructors pick
 * the mode, and the private one sets the shared fields.
 */
using System;

namespace peldador.Utils {
	public class LocalizedSessionHandle {
		private BaseLocalizationParser mFallbackLocalizationParser;
		private BaseLocalizationParser mCurrentLocalizationParser;
		private string mSession;
		private bool mUsesFallback;

		private LocalizedSessionHandle ( string session, BaseLocalizationParser localizationParser, bool usesFallback ) {
			mCurrentLocalizationParser = localizationParser;
			mSession = session;
			mUsesFallback = usesFallback;
		}

		internal LocalizedSessionHandle ( string session, BaseLocalizationParser fallbackLocalizationParser, BaseLocalizationParser currentLocalizationParser ) : this( session, currentLocalizationParser, true ) {
			mFallbackLocalizationParser = fallbackLocalizationParser;
		}

		internal LocalizedSessionHandle ( string session, BaseLocalizationParser localizationParser ) : this( session, localizationParser, false ) {
		}

		public string GetText ( string key ) {
			string text = string.Empty;
			// ContainsSession is checked before ContainsKey because
			// UnityAssetLocalizationParser.ContainsKey throws KeyNotFoundException for an unknown
			// session. If neither parser matches, the empty string is returned.
			if ( mCurrentLocalizationParser != null && mCurrentLocalizationParser.ContainsSession( mSession ) && mCurrentLocalizationParser.ContainsKey( mSession, key ) ) {
				text = mCurrentLocalizationParser.GetText( mSession, key );
			} else if ( mUsesFallback && mFallbackLocalizationParser.ContainsSession( mSession ) && mFallbackLocalizationParser.ContainsKey( mSession, key ) ) {
				text = mFallbackLocalizationParser.GetText( mSession, key );
			}
			// Turns the two-character sequence backslash n stored in the data into a real line
			// break, so "A\nB" becomes two lines.
			return text.Replace( @"\n", "\n" );
		}
	}
}
