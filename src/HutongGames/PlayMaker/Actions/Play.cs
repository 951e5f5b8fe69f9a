/*
 * A PlayMaker action that plays an Audio Toolkit item by name and can fire an event once the item
 * has played completely. OnEnter plays the item and keeps the returned AudioObject. If there is a
 * parent, the item is attached to that GameObject's transform. If an event is set and an object
 * came back, it hooks the completion delegate and the action stays active. Otherwise it finishes
 * at once. The callback sends the event and finishes, while OnExit removes the hook.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("Audio Toolkit")]
    [Tooltip("Play an Audio item. Optionnaly send an event when autio item finished playing")]
    public class Play : FsmStateAction
    {
        [RequiredField]
        public FsmString reference;
        public FsmVector3 worldPosition;
        public FsmOwnerDefault parent;
        public FsmFloat volume;
        public FsmFloat delay;
        public FsmFloat startTime;
        public FsmEvent AudioCompletlyPlayedEvent;
        /// <summary>
        /// Kept from the last OnEnter so that OnExit can detach the callback. It is not cleared
        /// afterwards.
        /// </summary>
        private AudioObject audioObject;

        public override void Reset()
        {
            this.reference = null;
            this.worldPosition = null;
            this.parent = null;
            this.volume = 1f;
            this.delay = 0f;
            this.startTime = 0f;
            this.AudioCompletlyPlayedEvent = null;
        }

        public override void OnEnter()
        {
            GameObject ownerDefaultTarget = base.Fsm.GetOwnerDefaultTarget(this.parent);

            if (ownerDefaultTarget == null)
            {
                audioObject = AudioController.Play(this.reference.Value, this.worldPosition.Value, null, this.volume.Value,
                                  this.delay.Value, this.startTime.Value);
            }
            else
            {
                audioObject = AudioController.Play(this.reference.Value, this.worldPosition.Value, ownerDefaultTarget.transform, this.volume.Value,
                                this.delay.Value, this.startTime.Value);
            }

            

            // The action waits only when both the event and the object exist. A missing event or a
            // failed play ends the state immediately.
            if (this.AudioCompletlyPlayedEvent != null && audioObject != null)
            {
                audioObject.completelyPlayedDelegate = OnAudioCompleteleyPlayed;
            } else {
                base.Finish();
            }

        }

        public override void OnExit()
        {
            // Leaving the state before the sound ends unhooks it, so no event comes later.
            if (this.audioObject != null)
            {
                this.audioObject.completelyPlayedDelegate = null;
            }
        }

        private void OnAudioCompleteleyPlayed(AudioObject audioObj)
        {
            // The log reads audioObj.audio.clip.name, so the object still needs its clip when the
            // callback fires.
            Debug.Log("Finished playing " + audioObj.audioID + " with clip " + audioObj.audio.clip.name);
            
            base.Fsm.Event(this.AudioCompletlyPlayedEvent);
            base.Finish();
        }

    }
}
