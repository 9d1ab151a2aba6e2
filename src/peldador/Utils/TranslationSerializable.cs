/*
 * Serializable key and value pair: a translation's key name and its text.
 */
using UnityEngine;
using System;

namespace peldador.Utils {
	[Serializable]
	public class TranslationSerializable {
		public string Name;
		public string Value;
	}
}
