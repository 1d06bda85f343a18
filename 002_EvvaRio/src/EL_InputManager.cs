/*
 * Wraps Unity's touches into up to 16 tracked slots, with phases worked out from frame-to-frame
 * position changes, and shows a touch effect. Each frame, Update clears every tracked slot's
 * updated flag and feeds each Unity touch into the slot for its finger ID, or into the first free
 * slot. It then lets every slot settle, and a slot that was not reported becomes Ended for one
 * frame and is freed the next. GetTouch and GetTouchFromFingerID read the slots between frames.
 * LateUpdate runs after Update, so it sees this frame's Began phase when it starts the touch
 * effect.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

public class EL_InputManager : EL_Singleton<EL_InputManager>
{
    //Updateでタッチ情報を取得できる数
    public const int TOUCH_MAX = 16;

    //タッチエフェクトのPATH
    private const string TOUCH_EFFECT = "Effects/TouchEffect";

    //タッチ移動時エフェクトのPATH
    private const string TOUCH_MOBE_EFFECT = "Effects/TouchMoveEffect";
    //タッチ移動時エフェクトを出現させる間隔
    private const int TOUCH_MOBE_INTERVAL = 10;

    //タッチ管理
    private TouchState[] mTouchStates;
    /// <summary>
    /// Maps a finger ID to its slot in mTouchStates. Entries are added in UpdateTouch and removed
    /// at the end of Update once their slot is released, so between frames it holds the active
    /// touches, each in its own slot.
    /// </summary>
    private Dictionary<int, TouchState> mTouchStateMap;


    #region public Method
    //現在のタッチ数を取得
    public int GetTouchCount()
    {
        // Between frames this equals the number of active slots, because released slots have
        // already been removed from the map.
        return mTouchStateMap.Count;
    }

    //タッチ情報を取得
    public bool GetTouch(out Touch oTouch)
    {
        return GetTouch(out oTouch, 0);
    }
    //指定のタッチ情報を取得
    public bool GetTouch(out Touch oTouch, int iIndex)
    {
        // Counts active slots in array order and stops at the iIndex-th one. For example, with
        // slots 1 and 3 active, iIndex 1 gives slot 3. Slot order comes from which slot was free,
        // not from finger ID. A negative or too-large index runs past the end and gives DEFAULT
        // with false.
        int aLoop = 0;
        for (; aLoop < TOUCH_MAX; ++aLoop)
        {
            if (mTouchStates[aLoop].IsTouch())
            {
                if (iIndex == 0)
                {
                    break;
                }
                --iIndex;
            }
        }

        if (aLoop < TOUCH_MAX)
        {
            return mTouchStates[aLoop].GetTouch(out oTouch);
        }

        oTouch = Touch.DEFAULT;
        return false;
    }
    //指定したFingerIDのタッチ情報を取得
    public bool GetTouchFromFingerID(out Touch oTouch, int iFingerID)
    {
        if (mTouchStateMap.ContainsKey(iFingerID))
        {
            return mTouchStateMap[iFingerID].GetTouch(out oTouch);
        }

        oTouch = Touch.DEFAULT;
        return false;
    }

    #endregion
    #region private Method
    //初期化
    protected override void Initialize()
    {
        mTouchStates   = new TouchState[TOUCH_MAX];
        mTouchStateMap = new Dictionary<int, TouchState>();

        for (int i = 0; i < TOUCH_MAX; ++i)
        {
            mTouchStates[i] = new TouchState();
        }
    }

    //更新
    private void Update()
    {
        //各TouchStateの更新処理準備
        foreach(TouchState aState in mTouchStateMap.Values)
        {
            // Clearing the flag lets FinishUpdate find the tracked touches that Unity no longer
            // reports this frame.
            aState.PrepareUpdate();
        }

        // One struct is reused for every touch. Each field is overwritten before UpdateTouch
        // receives its own copy.
        Touch aTouch = Touch.DEFAULT;
        for (int i = 0; i < UnityEngine.Input.touchCount; ++i)
        {
            UnityEngine.Touch aSrcTouch = UnityEngine.Input.GetTouch(i);

            aTouch.FingerID     = aSrcTouch.fingerId;
            aTouch.Phase        = aSrcTouch.phase;
            aTouch.Position     = aSrcTouch.position;
            aTouch.DeltaPosition= aSrcTouch.deltaPosition;
            
            UpdateTouch(aTouch);
        }

        //各TouchStateの更新処理
        int[] aFinishedFingerIDs   = new int[TOUCH_MAX];
        // Finished IDs are collected first and removed after the loop, because removing from the
        // dictionary while enumerating Values throws. The map never has more than TOUCH_MAX
        // entries, so the array fits them all.
        int   aFinishedCount       = 0;
        foreach (TouchState aState in mTouchStateMap.Values)
        {
            // false means the slot was released this frame and its finger ID must leave the map.
            if (aState.FinishUpdate() == false)
            {
                aFinishedFingerIDs[aFinishedCount] = aState.GetFingerID();
                aFinishedCount++;
            }
        }

        for(int i = 0; i < aFinishedCount; ++i)
        {
            mTouchStateMap.Remove(aFinishedFingerIDs[i]);
        }
    }

    //タッチ開始時にエフェクトを表示
    private void LateUpdate()
    {
        Touch aTouch;
        // Only the first active slot in GetTouch's order is checked, and only when its finger ID
        // is 0. The effect starts on the frame its phase is Began.
        if (GetTouch(out aTouch) && aTouch.FingerID == 0)
        {
            Vector2 aPos = aTouch.Position;
            if (aTouch.Phase == TouchPhase.Began)
            {
                EL_Singleton<EffectManager>.GetInstance().BootEffect("Touch", aPos);
            }
        }
    }

    //タッチ情報を更新
    private void UpdateTouch(Touch iTouch)
    {
        // A known finger goes back to its own slot. A new finger takes the first free slot. When
        // all TOUCH_MAX slots are busy, the touch is dropped for that frame.
        if (mTouchStateMap.ContainsKey(iTouch.FingerID))
        {
            mTouchStateMap[iTouch.FingerID].Update(iTouch);
        }
        else
        {
            for (int i = 0; i < TOUCH_MAX; ++i)
            {
                if (mTouchStates[i].IsTouch() == false)
                {
                    mTouchStates[i].Update(iTouch);
                    mTouchStateMap.Add(iTouch.FingerID, mTouchStates[i]);
                    break;
                }
            }
        }
    }

    #endregion

    //IOSのタッチ情報をラップ
    public struct Touch
    {
        public int           FingerID;
        public TouchPhase    Phase;
        public Vector2       Position;
        public Vector2       DeltaPosition;

        public Touch(int iFingerID, TouchPhase iPhase, Vector2 iPosition, Vector2 iDeltaPosition)
        {
            FingerID     = iFingerID;
            Phase        = iPhase;
            Position     = iPosition;
            DeltaPosition= iDeltaPosition;
        }

        /// <summary>
        /// DEFAULT has finger ID -1 and phase Canceled. Lookups that find nothing return it.
        /// </summary>
        public readonly static Touch DEFAULT = new Touch(-1, TouchPhase.Canceled, Vector2.zero, Vector2.zero);
    }

    //すべてのフェーズが含まれているタッチ情報
    private class TouchState
    {
        /// <summary>
        /// mIsUpdate is set once the slot accepts a touch this frame, so a second report in the
        /// same frame is ignored.
        /// </summary>
        private bool    mIsUpdate;
        private bool    mIsTouch;
        private Touch mTouch;

        public TouchState()
        {
            mIsUpdate   = false;
            mIsTouch    = false;
            mTouch      = Touch.DEFAULT;
        }

        public int GetFingerID()
        {
            return mTouch.FingerID;
        }

        public bool IsTouch()
        {
            return mIsTouch;
        }

        public bool GetTouch(out Touch oTouch)
        {
            oTouch = mTouch;
            return mIsTouch;
        }

        public void PrepareUpdate()
        {
            mIsUpdate   = false;
        }

        /// <summary>
        /// The first report always becomes Began with zero delta, whatever phase Unity gave. Later
        /// reports set the delta from the stored position. Unity's Ended gives Ended, a zero delta
        /// gives Stationary, and anything else gives Moved, Unity's Canceled included. For example,
        /// (100,50) followed by (110,50) gives a delta of (10,0) and the phase Moved.
        /// </summary>
        public void Update(Touch iTouch)
        {
            if (mIsUpdate)
            {
                return;
            }
            else if (!mIsTouch)
            {
                mIsTouch = true;
                mTouch = iTouch;
                mTouch.Phase = TouchPhase.Began;
                mTouch.DeltaPosition = Vector2.zero;
            }
            else
            {
                if (iTouch.FingerID != mTouch.FingerID)
                {
                    return;
                }

                mTouch.DeltaPosition = iTouch.Position - mTouch.Position;
                mTouch.Position      = iTouch.Position;

                if (iTouch.Phase == TouchPhase.Ended)
                {
                    mTouch.Phase         = TouchPhase.Ended;
                }
                else if (mTouch.DeltaPosition == Vector2.zero)
                {
                    mTouch.Phase = TouchPhase.Stationary;
                }
                else
                {
                    mTouch.Phase = TouchPhase.Moved;
                }
            }

            mIsUpdate   = true;
        }

        /// <summary>
        /// A slot not reported this frame and already Ended is freed: it is reset to DEFAULT but
        /// keeps its finger ID. A slot not reported and not yet Ended is switched to Ended with
        /// zero delta. Readers therefore see one Ended frame even for a touch that simply vanished,
        /// and the slot is freed the next frame.
        /// </summary>
        public bool FinishUpdate()
        {
            if (!mIsUpdate && mIsTouch)
            {
                if (mTouch.Phase == TouchPhase.Ended)
                {
                    mIsTouch = false;

                    int aFingerID = mTouch.FingerID;
                    mTouch = Touch.DEFAULT;
                    mTouch.FingerID = aFingerID;
                }
                else
                {
                    mTouch.Phase         = TouchPhase.Ended;
                    mTouch.DeltaPosition = Vector2.zero;
                }
            }

            return mIsTouch;
        }
    }
}
