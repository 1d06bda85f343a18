/*
 * Applies a block's effects when a collider tagged touchTargetTag enters its trigger. Each
 * TouchFunction entry is sent as a message to the first object carrying its target tag, the hit
 * animation replaces whatever is playing, and the hit sound plays on the AudioSource of the
 * soundSourceTag object. The countdown only runs if removeAfterTouches is above zero at Start, and
 * a value of 0 or less leaves the block in place for good. With 3, for example, the third touch
 * spawns deathEffect at the block's position and destroys the block.
 */
using UnityEngine;
using RoadCrossing.Types;

namespace RoadCrossing_Custom
{
    public class RCGBlock : MonoBehaviour
    {


        /// <summary>
        /// Entries with an empty targetTag or functionName are skipped; the others call SendMessage
        /// with functionParameter on the first object that has that tag.
        /// </summary>
        public TouchFunction[] touchFunctions; //触れた対象に起こす効果
        /// <summary>
        /// Decremented on each touch only if it was positive at Start; the block is destroyed when
        /// it reaches 0.
        /// </summary>
        public int removeAfterTouches;         //消えるまでに耐えられる当たり判定
        /// <summary>
        /// Set once in Start and stays false when removeAfterTouches starts at 0 or below.
        /// </summary>
        protected internal bool isRemovable;   //このブロックを消せるかどうか

        /// <summary>
        /// Played by name on the block's Animation component after the current clip is stopped;
        /// skipped if either one is missing.
        /// </summary>
        public AnimationClip hitAnimation;     //ヒットさせた時に再生するアニメーション

        public AudioClip soundHit;             //ヒットさせた時に再生するサウンド

        /// <summary>
        /// Instantiated at the block's position with no rotation just before the block is
        /// destroyed.
        /// </summary>
        public Transform deathEffect;          //消えるときに表示するエフェクト

        /// <summary>
        /// Compared with the tag of the collider that enters.
        /// </summary>
        public string touchTargetTag = "Player";     //触れた時に反応するオブジェクトのタグ
        /// <summary>
        /// Setting this to empty disables the hit sound; otherwise the first object with this tag
        /// has to carry an AudioSource.
        /// </summary>
        public string soundSourceTag = "GameController";     //このオブジェクトから出る音のタグ



        //初期化
        void Start()
        {

            //当たり判定の数が指定されていたら
            if (removeAfterTouches > 0)
            {

                //削除できるように設定する
                isRemovable = true;

            }

        }


        //触れた瞬間
        void OnTriggerEnter(Collider other)
        {

            //触れた対象のタグが指定されているなら
            if (other.tag == touchTargetTag)
            {

                //触れた対象に起こす効果を全てを繰り返し配列として扱えるものを調べる
                foreach (TouchFunction function in touchFunctions)
                {

                    //コンポーネントが指定されているなら
                    if (function.targetTag != string.Empty && function.functionName != string.Empty)
                    {

                        //コンポーネント内の指定した関数を実行する
                        GameObject.FindGameObjectWithTag(function.targetTag).SendMessage(function.functionName, function.functionParameter);

                    }

                }


                //アニメーションで指定されたヒットアニメーションがあるか参照できるなら
                if (GetComponent<Animation>() && hitAnimation)
                {

                    //再生を止める
                    GetComponent<Animation>().Stop();

                    //ヒットアニメーションを再生する
                    GetComponent<Animation>().Play(hitAnimation.name);

                }


                //消せるなら
                if (isRemovable)
                {

                    //あたり判定の数を減らしていく
                    removeAfterTouches--;


                    //あたり判定が無くなったら
                    if (removeAfterTouches <= 0)
                    {

                        //エフェクトが指定されているなら
                        if (deathEffect)
                        {

                            //エフェクトを生成する
                            Instantiate(deathEffect, transform.position, Quaternion.identity);

                        }


                        //自身を破棄する
                        Destroy(gameObject);

                    }

                }


                //サウンドタグが指定されていてコンポーネントからサウンド素材を参照できるなら
                if (soundSourceTag != string.Empty && soundHit)
                {

                    //指定されたタグのオブジェクトのサウンドを再生する
                    GameObject.FindGameObjectWithTag(soundSourceTag).GetComponent<AudioSource>().PlayOneShot(soundHit);

                }

            }

        }


    }
}
