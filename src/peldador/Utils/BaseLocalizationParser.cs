/*
 * Contract for a translation source: Load reads one language and reports success, and text,
 * sessions and keys are then looked up by session name and key.
 */
using UnityEngine;
using System;

namespace peldador.Utils {
	public abstract class BaseLocalizationParser {

		public abstract bool Load ( SystemLanguage systemLanguage );

		public abstract String GetText ( String session, String key );

		public abstract bool ContainsSession ( String session );

		public abstract bool ContainsKey ( String session, String key );
	}
}
