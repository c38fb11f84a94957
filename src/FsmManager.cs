/*
 * Runs a fixed-size table of states, at most one current at a time. States are filled in order by
 * AddState, so a state's index is its insertion order. StateSwitch calls OnExit on the current
 * state, if any, then OnEnter on the new one. UpdateState forwards each tick to the current
 * state's OnUpdate.
 */
using UnityEngine;


    public class FsmManager 
    {
        public FsmBase[] AllStates;
       

        private int StatesLength;

        private int StateIndex;

        private int CurrentIndex;

        public FsmManager(byte stateCount)
        {
            AllStates = new FsmBase[stateCount];
            StatesLength = stateCount;
            StateIndex = -1;
            CurrentIndex = -1;
        }

        public void AddState(FsmBase fsm)
        {
            // Once the array is full, further states are ignored.
            if (StateIndex < StatesLength - 1)
            {
                StateIndex += 1;
                AllStates[StateIndex] = fsm;
            }
        }

        public void StateSwitch(int stateNum)
        {
            // The requested number wraps modulo the table size; for example, 7 with 5 states
            // selects slot 2.
            var NextIndex = stateNum % StatesLength;
            

            // CurrentIndex is -1 until the first switch, so the first switch exits nothing.
            if (CurrentIndex != -1)
            {
                AllStates[CurrentIndex].OnExit();
            }

            CurrentIndex = NextIndex;

            AllStates[CurrentIndex].OnEnter();
        }

        public void UpdateState()
        {
            if (CurrentIndex != -1)
            {
                AllStates[CurrentIndex].OnUpdate();
            }
        }


    }
