/*
 * Gives each derived type one lazily created shared instance, with optional setup and teardown
 * hooks.
 */
namespace DORDAVIO {
    public abstract class Singleton<T> where T : Singleton<T>, new() {
        protected Singleton() {
        }

        private static T _sharedInstance;
        /// <summary>
        /// Creates the instance on first access without calling Initialize.
        /// </summary>
        public static T sharedInstance {
            get {
                if (_sharedInstance == null) {
                    _sharedInstance = new T();
                }

                return _sharedInstance;
            }
        }

        public static T Create() {
            if (_sharedInstance == null) {
                _sharedInstance = new T();
            }

            // Initialize runs on every Create call, even when the instance already exists.
            _sharedInstance.Initialize();

            return _sharedInstance;
        }

        public static void Destroy() {
            if (_sharedInstance != null) {
                _sharedInstance.Uninitialize();
                // Dropping the reference makes the next access build a fresh instance.
                _sharedInstance = null;
            }
        }

        public virtual void Initialize() {
        }

        public virtual void Uninitialize() {
        }
    }
}
