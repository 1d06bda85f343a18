using UnityEngine;

namespace RoadCrossing_Custom
{
    /// <summary>
    /// Base of the hopping characters: the move state and the move, die and cancel entry points.
    /// It has no Start or Update; the subclasses drive the movement.
    /// </summary>
    public class RCGPlayer : MonoBehaviour
    {
        public float speed = 5.0f;              //移動の速さ（1秒あたり）
        public float moveDelay = 0.0f;          //次に移動できるまでの時間
        public AnimationClip animationMove;     //移動時のアニメーション
        public Transform moveLimits;            //移動制限のオブジェクト

        protected Transform thisTransform;      //自身のトランスフォーム
        protected Vector3 targetPosition;       //移動先
        protected Vector3 previousPosition;     //移動前の位置
        protected bool isMoving;                //移動中か
        protected GameObject gameController;    //ゲームコントローラー

        //一マス移動する
        public virtual void Move(string moveDirection)
        {
            if (isMoving || moveDelay > 0) return;
            previousPosition = thisTransform.position;
            switch (moveDirection.ToLower())
            {
            case "backward": targetPosition = previousPosition + new Vector3(0.0f, 0.0f, -Common.spaceSize); break;
            case "right": targetPosition = previousPosition + new Vector3(Common.spaceSize, 0.0f, 0.0f); break;
            case "left": targetPosition = previousPosition + new Vector3(-Common.spaceSize, 0.0f, 0.0f); break;
            default: targetPosition = previousPosition + new Vector3(0.0f, 0.0f, Common.spaceSize); break;
            }
            isMoving = true;
        }

        //死亡（その場で止まり、ゲーム終了を伝える）
        public virtual void Die(int deathType)
        {
            isMoving = false;
            targetPosition = thisTransform.position;
            gameController.SendMessage("GameEnd");
        }

        //移動を取り消して元の位置へ戻り、moveDelayTimeの間は移動できない
        public virtual void CancelMove(float moveDelayTime)
        {
            targetPosition = previousPosition;
            moveDelay = moveDelayTime;
        }
    }
}
