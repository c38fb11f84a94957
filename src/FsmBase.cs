/*
 * Base state for a finite state machine, holding the Animator it drives and its owning FsmManager,
 * which calls OnEnter, OnUpdate and OnExit.
 */
using UnityEngine;
using UnityEngine.AI;


    public abstract class FsmBase 
    {
        public Animator Ani;
        public FsmManager FsmManager;


        public abstract void OnEnter();

        public abstract void OnUpdate();

        public abstract void OnExit();

        public FsmBase(Animator animator,FsmManager manager)
        {
            Ani = animator;
            FsmManager = manager;
        }

    }
