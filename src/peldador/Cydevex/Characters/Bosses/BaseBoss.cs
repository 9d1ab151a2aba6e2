/*
 * Provides the shared lifecycle of a boss: the frozen pre-fight state, the two presentation
 * animations, the start of the fight, and the death reporting. Stats come from a BossConfiguration
 * looked up by the concrete boss type. Awake uses it to set starting life. Freeze parks the
 * animator on the first frame of the first presentation with speed zero and disables the component
 * and its colliders. PlayFirstPresentation restores speed, and StartFight re-enables everything
 * before the subclass's StartFightInternally runs. Animation callbacks raise the presentation and
 * dying events.
 */
using peldador.Utils;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.Inventory;
using UnityEngine;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.Cydevex.Particles;
namespace peldador.Cydevex.Characters.Bosses
{
    public abstract class BaseBoss : Character
    {
        public delegate void BaseBossHandler(BaseBoss boss);

        public event BaseBossHandler FightStarted;
        public event BaseBossHandler FinishedFirstPresentation;
        public event BaseBossHandler FinishedSecondPresentation;
        public event BaseBossHandler FinishedDyingAnimation;

        private const string FIRST_PRESENTATION_NAME = "FirstPresentation";
        private const string SECOND_PRESENTATION_NAME = "SecondPresentation";

        private peldador.Cydevex.Configurations.BossConfiguration mConfiguration;

        private peldador.Cydevex.Configurations.BossConfiguration Configuration
        {
            get
            {
                if (mConfiguration == null)
                {
                    // Fetched once, on first access, keyed by the runtime type. Each subclass
                    // therefore gets its own configuration without overriding this property.
                    mConfiguration = CharactersConfigurations.GetBossConfiguration<peldador.Cydevex.Configurations.BossConfiguration>(GetType());
                }

                return mConfiguration;
            }
        }

        public bool IsFightStarted { get; private set; }

        public Vector3 CameraFocusOffset
        {
            // Reads the backing field rather than the Configuration property, so it depends on
            // Awake having already triggered the lookup.
            get { return mConfiguration.CameraFocusOffset; }
        }

        protected abstract Achievements BeatAchievement { get; }
        protected abstract Achievements BeatPrimaryEquipmentAchievement { get; }

        protected override void Awake()
        {
            base.Awake();

            // Setting CurrentLife here also forces the configuration load that CameraFocusOffset
            // relies on.
            CurrentLife = Configuration.Life;
        }

        #region Inherited methods

        /// <summary>
        /// Retrieves the maximum life of the boss
        /// </summary>
        public int MaxLife
        {
            get
            {
                return Configuration.Life;
            }
        }
        #endregion

        #region Public methods
        public void Freeze()
        {
            // Disabling the component stops its Unity update callbacks until StartFight sets
            // enabled back to true.
            enabled = false;
            SetCollisions(false);
            // Leaves the animator at time 0 of the first presentation with speed 0, so the boss
            // holds its opening pose.
            SetInitialState();
        }

        public void StartFight()
        {
            IsFightStarted = true;
            enabled = true;
            SetCollisions(true);
            // Collisions and the enabled flag are set before the subclass starts its fight logic,
            // so that logic runs on a fully active boss.
            StartFightInternally();

            if (FightStarted != null)
            {
                FightStarted(this);
            }
        }

        public virtual void PlayFirstPresentation()
        {
            // Speed is reset to 1 because SetInitialState, run from Freeze, leaves it at 0 and the
            // presentation would otherwise never advance.
            Animator.speed = 1.0f;
            Animator.Play(FIRST_PRESENTATION_NAME);
        }

        public virtual void PlaySecondPresentation()
        {
            Animator.Play(SECOND_PRESENTATION_NAME);
        }

        public virtual void SetCollisions(bool enabled)
        {
            // The chained assignment switches the scene and combat colliders together, so they
            // never disagree.
            SceneColliderContainer.Collider.enabled = CombatColliderContainer.Collider.enabled = enabled;
        }
        #endregion

        #region Protected methods
        protected float GetDistanceFromMainCharacter()
        {
            return GetDifferenceVectorToMainCharacter().magnitude;
        }

        protected Vector3 GetDifferenceVectorToMainCharacter()
        {
            var mainCharacterPosition = MainCharacter.Instance.Position;
            var diffVector = mainCharacterPosition - Position;
            // Dropping the height makes the vector horizontal. For example, boss at (0,5,0) and
            // player at (3,0,4) give (3,0,4), whose magnitude is 5.
            diffVector.y = 0;

            return diffVector;
        }

        protected virtual void SetInitialState()
        {
            Animator.Play(FIRST_PRESENTATION_NAME, 0, 0);
            Animator.speed = 0.0f;
        }

        protected virtual void OnCollisionEnter(Collision collision)
        {
            PropParticleEmitter propParticleEmitter = collision.gameObject.GetComponent<PropParticleEmitter>();
            if (propParticleEmitter != null)
            {
                // Only the first contact point is used, so one stone effect is emitted per
                // collision, however many contacts it reports.
                ContactPoint contactPoint = collision.contacts.First();
                PropParticleEffectMaker.Emit(PropEffectType.Stone, contactPoint.point, contactPoint.normal);
            }
        }

        protected virtual void OnEndDying()
        {
            FinishedDyingAnimation(this);
        }

        protected abstract void StartFightInternally();

        protected peldador.Cydevex.Configurations.AttackConfiguration GetAttackConfiguration(object attackType)
        {
            return Configuration.GetAttackConfiguration<peldador.Cydevex.Configurations.AttackConfiguration>(attackType);
        }

        protected T GetAttackConfiguration<T>(object attackType)
            where T : peldador.Cydevex.Configurations.AttackConfiguration
        {
            return Configuration.GetAttackConfiguration<T>(attackType);
        }

        protected override void OnDeath()
        {
            // The beat achievement is reported on every boss death. The equipment achievement
            // below also requires the default character skin, fishing rod and hook all to be
            // selected.
            SocialNetwork.ReportAchievement(BeatAchievement);

            if (InventoryManager.Datasource.SelectedMainCharacterSkin == MainCharacterSkins.Default &&
                InventoryManager.Datasource.SelectedFishingRodSkin == EquippedItem.FishingRod && 
                InventoryManager.Datasource.SelectedHookSkin == EquippedHook.Hook)
            {
                SocialNetwork.ReportAchievement(BeatPrimaryEquipmentAchievement);
            }

            // The base death handling runs after both achievement reports.
            base.OnDeath();
        }
        #endregion

        #region Animation callbacks
        /// <summary>
        /// Private, so these are reachable only by name through Unity messaging, such as an
        /// animation event on this boss's animator.
        /// </summary>
        private void OnFinishedFirstPresentation()
        {
            FinishedFirstPresentation(this);
        }

        private void OnFinishedSecondPresentation()
        {
            FinishedSecondPresentation(this);
        }
        #endregion
    }
}
