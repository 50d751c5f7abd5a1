/*
 * Holds shared, preallocated yield instructions that coroutines can yield again and again instead
 * of allocating a new wait object for each pause. Every field is created once, when the class is
 * first used, and lives for the rest of the program. None of the fields is readonly, so
 * reassigning one changes the pause for every coroutine that reads it afterwards.
 */
using UnityEngine;

namespace UnityEngine {
    public static class CoroInstructions {

        public static WaitForFixedUpdate WaitForFixedUpdate_ = new WaitForFixedUpdate();
        public static WaitForEndOfFrame WaitForEndOfFrame_ = new WaitForEndOfFrame();

        /// <summary>
        /// WaitForSeconds counts scaled game time, so these pauses stretch or stop with
        /// Time.timeScale.
        /// </summary>
        public static WaitForSeconds WaitForSeconds_0 = new WaitForSeconds ( 0 );
        public static WaitForSeconds WaitForSeconds_001 = new WaitForSeconds ( 0.01f );
        public static WaitForSeconds WaitForSeconds_002 = new WaitForSeconds ( 0.02f );
        public static WaitForSeconds WaitForSeconds_005 = new WaitForSeconds ( 0.05f );
        public static WaitForSeconds WaitForSeconds_01 = new WaitForSeconds ( 0.1f );
        public static WaitForSeconds WaitForSeconds_02 = new WaitForSeconds ( 0.2f );
        public static WaitForSeconds WaitForSeconds_05 = new WaitForSeconds ( 0.5f );
        public static WaitForSeconds WaitForSeconds_1 = new WaitForSeconds ( 1f );
        public static WaitForSeconds WaitForSeconds_2 = new WaitForSeconds ( 2f );
        public static WaitForSeconds WaitForSeconds_5 = new WaitForSeconds ( 5f );
        public static WaitForSeconds WaitForSeconds_10 = new WaitForSeconds ( 10f );
        public static WaitForSeconds WaitForSeconds_20 = new WaitForSeconds ( 20f );
        public static WaitForSeconds WaitForSeconds_50 = new WaitForSeconds ( 50f );
        public static WaitForSeconds WaitForSeconds_100 = new WaitForSeconds ( 100f );

        /// <summary>
        /// Frame-length steps at common rates; for example, 1f / 60 gives about 0.0167 seconds.
        /// </summary>
        public static WaitForSeconds WaitForSeconds_recip10 = new WaitForSeconds ( 1f / 10 );
        public static WaitForSeconds WaitForSeconds_recip20 = new WaitForSeconds ( 1f / 20 );
        public static WaitForSeconds WaitForSeconds_recip30 = new WaitForSeconds ( 1f / 30 );
        public static WaitForSeconds WaitForSeconds_recip60 = new WaitForSeconds ( 1f / 60 );
    }
}
