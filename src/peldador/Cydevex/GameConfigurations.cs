/*
 * Asset-backed settings for muting music and player invulnerability, read through a lazily loaded
 * singleton.
 */
using UnityEngine;

namespace peldador.Cydevex {
    public class GameConfigurations : ScriptableObject {
        [SerializeField]
        private bool _muteMusic;
        [SerializeField]
        private bool _isPlayerInvulnerable;

        private static GameConfigurations _sInstance;

        /// <summary>
        /// Loads the asset named after the type from Resources on first access. Resources.Load
        /// returns null when the asset is absent, and then every access retries.
        /// </summary>
        public static GameConfigurations Instance {
            get {
                if (_sInstance == null) {
                    _sInstance = Resources.Load<GameConfigurations>(typeof(GameConfigurations).Name);
                }

                return _sInstance;
            }
        }

        public bool MuteMusic {
            get {
                return _muteMusic;
			}
		}
        public bool IsPlayerInvulnerable {
            get {
                return _isPlayerInvulnerable;
            }
        }
	}
}
