/*
 * Spawns effect prefabs loaded by name from the Resources folder "Effects/". The screen-position
 * overload turns a point into world space through MenuManager's UI camera, fixes z, and hands off
 * to the world-position overload, which instantiates the prefab with no rotation.
 */
using UnityEngine;

namespace EvvaRio
{
    /// <summary>
    /// エフェクトマネージャ
    /// </summary>
    public class EffectManager : EL_Singleton<EffectManager>
    {
        //エフェクトのPATH
        private const string FILE_PATH       = "Effects/";

        #region public Method
        //エフェクトを表示
        public void BootEffect(string iName, Vector2 iPos)
        {
            Camera aCamera = EL_Singleton<MenuManager>.GetInstance().GetUICamera();

            Vector3 aPos = aCamera.ScreenToWorldPoint(new Vector3(iPos.x, iPos.y, 0));
            // z is always set to -499, whatever depth ScreenToWorldPoint returned for the input z
            // of 0.
            aPos.z = -499;

            BootEffect(iName, aPos);
        }
        public void BootEffect(string iName, Vector3 iPos)
        {
            // The prefab is loaded on every call. A name with no matching resource returns without
            // spawning anything.
            GameObject aEffect = Resources.Load(FILE_PATH + iName) as GameObject;
            if(aEffect == null)
            {
                return;
            }

            Instantiate(aEffect, iPos, Quaternion.identity);
        }
        #endregion

        #region private Method
        //初期化
        protected override void Initialize()
        {

        }

        #endregion
    }
}
