/*
 * Unity asset holding one language's translations, grouped into named sessions.
 */
using UnityEngine;

namespace peldador.Utils {
	public class LocalizationFileScriptableObject : ScriptableObject {

		public LocalizedSessionSerializable[] Sessions;
	}
}
