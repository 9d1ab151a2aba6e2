/*
 * Serializable named session grouping translations inside a localization asset.
 */
using UnityEngine;
using System;

namespace peldador.Utils {
	[Serializable]
	public class LocalizedSessionSerializable {
		public string Name;
		public TranslationSerializable[] Translations;
	}
}
