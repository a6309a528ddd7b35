/*
 * Three hand-written iterator state machines chain together: HashedSequence draws from an
 * AccumulatingSequence, which draws from a DoublingSequence. Each keeps an int state: -2 is
 * created but not enumerated, 0 ready to start, 1 paused after yielding, -3 running with an open
 * source, and -1 finished or busy. Calling bu advances and dz reads the current value.
 * GetEnumerator returns the same object only while it is in state -2 on the creating thread, and
 * otherwise a fresh instance in state 0. It copies the public count or seed field into the
 * returned instance.
 */
using System;
using System.Diagnostics;
using System.Threading;
internal static partial class SequenceIterators {
    /// <summary>
    /// Yields 1, 2, 4, 8, 16, 32, then swaps 64 for 5 and keeps doubling: 5, 10, 20, 40 and on.
    /// Doubling wraps in int arithmetic, so 32 steps after 5 the value becomes 0 and stays 0. While
    /// state is 0 or 1, bu returns true, so the sequence has no end of its own.
    /// </summary>
    internal sealed class DoublingSequence : ITypedEnumerable<int>, IUntypedEnumerable, ITypedEnumerator<int>, IDisposeState, IUntypedEnumerator {
        private int state;
        private int current;
        private int initialThreadId;
        private int value;
        [DebuggerHidden]
        public DoublingSequence(int state) {
            this.state = state;
            this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }
        [DebuggerHidden]
        void IDisposeState.fe() {
            // Returns the object to state -2, so a later GetEnumerator on the creating thread can
            // reuse it.
            this.state = -2;
        }
        bool IUntypedEnumerator.bu() {
            switch (this.state) {
            case 0:
                this.state = -1;
                this.value = 1;
                break;
            case 1:
                this.state = -1;
                this.value += this.value;
                // Only the value 64 is replaced: 32 doubles to 64, which becomes 5, so the seventh
                // value is 5.
                if (this.value == 64) {
                    this.value = 5;
                }
                break;
            default:
                return false;
            }
            this.current = this.value;
            this.state = 1;
            return true;
        }
        [DebuggerHidden]
        int ITypedEnumerator<int>.dz() {
            return this.current;
        }
        [DebuggerHidden]
        void IUntypedEnumerator.ea() {
            throw new NotSupportedException();
        }
        [DebuggerHidden]
        object IUntypedEnumerator.dz() {
            return this.current;
        }
        [DebuggerHidden]
        ITypedEnumerator<int> ITypedEnumerable<int>.GetEnumerator() {
            DoublingSequence enumerator;
            // The first GetEnumerator moves state from -2 to 0. Later calls, or calls from another
            // thread, get a new instance.
            if (this.state == -2 && this.initialThreadId == Thread.CurrentThread.ManagedThreadId) {
                this.state = 0;
                enumerator = this;
            } else {
                enumerator = new DoublingSequence(0);
            }
            return enumerator;
        }
        [DebuggerHidden]
        IUntypedEnumerator IUntypedEnumerable.df() {
            return ((ITypedEnumerable<int>)this).GetEnumerator();
        }
    }
    internal sealed partial class HashedSequence : ITypedEnumerable<int>, IUntypedEnumerable, ITypedEnumerator<int>, IDisposeState, IUntypedEnumerator {
        /// <summary>
        /// Yields at most 7 values. Each is an inner value xored with the seed, then xored with one
        /// constant when its low 2 bits are 0, and with another when the resulting low 4 bits are
        /// 0. It stops early when the inner sequence ends: a seed of 3 gives 3 values, while seeds
        /// of 7 or more, or 0 or less, give 7.
        /// </summary>
        private int state;
        private int current;
        private int initialThreadId;
        private int activeSeed;
        /// <summary>
        /// GetEnumerator copies this into activeSeed, so changing it afterward doesn't affect an
        /// enumeration already running.
        /// </summary>
        public int seed;
        private int remaining;
        private ITypedEnumerator<int> source;
        [DebuggerHidden]
        public HashedSequence(int state) {
            this.state = state;
            this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }
        bool IUntypedEnumerator.bu() {
            // The flag is set on every normal exit, so the finally block calls fe only when an
            // exception leaves bu.
            bool finished = false;
            try {
                switch (this.state) {
                case 0:
                    this.state = -1;
                    this.remaining = 7;
                    // Created in state -2 so that its GetEnumerator returns this same object, with
                    // remaining taken from count.
                    AccumulatingSequence inner = new AccumulatingSequence(-2);
                    inner.count = this.activeSeed;
                    this.source = ((ITypedEnumerable<int>)inner).GetEnumerator();
                    this.state = -3;
                    break;
                case 1:
                    this.state = -3;
                    // Remaining is checked before pulling, so the eighth call stops without
                    // advancing the inner sequence.
                    if (this.remaining == 0) {
                        CleanUp();
                        finished = true;
                        return false;
                    }
                    break;
                default:
                    finished = true;
                    return false;
                }
                if (this.source.bu()) {
                    int hashed = this.source.dz() ^ this.activeSeed;
                    // The second test sees the value after the first xor, so both constants can
                    // apply to one value.
                    if ((hashed & 3) == 0) {
                        hashed = hashed ^ 2005660044;
                    }
                    this.remaining = this.remaining - 1;
                    if ((hashed & 15) == 0) {
                        hashed = hashed ^ -1189707964;
                    }
                    this.current = hashed;
                    this.state = 1;
                    finished = true;
                    return true;
                }
                // The inner sequence ran out first. CleanUp passes fe to it and source is dropped;
                // state is now -1, so later calls return false through the default case.
                CleanUp();
                this.source = null;
                finished = true;
                return false;
            } finally {
                if (!finished) {
                    ((IDisposeState)this).fe();
                }
            }
        }
        /// <summary>
        /// Marks this enumerator finished before calling fe on the source.
        /// </summary>
        private void CleanUp() {
            this.state = -1;
            if (this.source != null) {
                this.source.fe();
            }
        }
        [DebuggerHidden]
        int ITypedEnumerator<int>.dz() {
            return this.current;
        }
        [DebuggerHidden]
        void IUntypedEnumerator.ea() {
            throw new NotSupportedException();
        }
        [DebuggerHidden]
        object IUntypedEnumerator.dz() {
            return this.current;
        }
        [DebuggerHidden]
        ITypedEnumerator<int> ITypedEnumerable<int>.GetEnumerator() {
            HashedSequence enumerator;
            if (this.state == -2 && this.initialThreadId == Thread.CurrentThread.ManagedThreadId) {
                this.state = 0;
                enumerator = this;
            } else {
                enumerator = new HashedSequence(0);
            }
            enumerator.activeSeed = this.seed;
            return enumerator;
        }
        [DebuggerHidden]
        IUntypedEnumerator IUntypedEnumerable.df() {
            return ((ITypedEnumerable<int>)this).GetEnumerator();
        }
    }
    internal sealed partial class AccumulatingSequence : ITypedEnumerable<int>, IUntypedEnumerable, ITypedEnumerator<int>, IDisposeState, IUntypedEnumerator {
        /// <summary>
        /// For a count of 1 or more, yields count values. The first is 1, and each later one is
        /// (latest + previous + remaining) ^ (constant + the doubling value read one step earlier),
        /// with previous taking the old latest. A started DoublingSequence never ends, so remaining
        /// alone stops this sequence.
        /// </summary>
        private int state;
        private int current;
        private int initialThreadId;
        private int remaining;
        public int count;
        private int previous;
        private int latest;
        private ITypedEnumerator<int> source;
        private int sourceValue;
        [DebuggerHidden]
        public AccumulatingSequence(int state) {
            this.state = state;
            this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
        }
        bool IUntypedEnumerator.bu() {
            bool finished = false;
            try {
                switch (this.state) {
                case 0:
                    this.state = -1;
                    this.previous = 0;
                    this.latest = 1;
                    // The source is created in state -2, so GetEnumerator returns that same object
                    // set to state 0 on this thread.
                    this.source = ((ITypedEnumerable<int>)new DoublingSequence(-2)).GetEnumerator();
                    this.state = -3;
                    break;
                case 1:
                    this.state = -3;
                    // Remaining is decremented before the test: a count of 1 stops on the second
                    // call after one value, and a count of 3 after three.
                    this.remaining = this.remaining - 1;
                    if (this.remaining == 0) {
                        CleanUp();
                        finished = true;
                        return false;
                    }
                    int before = this.latest;
                    // Since + binds tighter than ^, the sum is xored with (constant +
                    // sourceValue). On the second call with count 3, remaining is 2 and the left
                    // side is 1 + 0 + 2 = 3, the right side the constant plus 1.
                    this.latest = before + this.previous + this.remaining ^ -1358275320 + this.sourceValue;
                    this.previous = before;
                    break;
                default:
                    finished = true;
                    return false;
                }
                if (this.source.bu()) {
                    // The value read here is used only in the next call's update, so each result
                    // mixes in the doubling value from one step earlier.
                    this.sourceValue = this.source.dz();
                    this.current = this.latest;
                    this.state = 1;
                    finished = true;
                    return true;
                }
                // Only reached when the source reports no more values, which a started
                // DoublingSequence does not do.
                CleanUp();
                this.source = null;
                finished = true;
                return false;
            } finally {
                if (!finished) {
                    ((IDisposeState)this).fe();
                }
            }
        }
        private void CleanUp() {
            this.state = -1;
            if (this.source != null) {
                this.source.fe();
            }
        }
        [DebuggerHidden]
        int ITypedEnumerator<int>.dz() {
            return this.current;
        }
        [DebuggerHidden]
        void IUntypedEnumerator.ea() {
            throw new NotSupportedException();
        }
        [DebuggerHidden]
        object IUntypedEnumerator.dz() {
            return this.current;
        }
        [DebuggerHidden]
        ITypedEnumerator<int> ITypedEnumerable<int>.GetEnumerator() {
            AccumulatingSequence enumerator;
            if (this.state == -2 && this.initialThreadId == Thread.CurrentThread.ManagedThreadId) {
                this.state = 0;
                enumerator = this;
            } else {
                enumerator = new AccumulatingSequence(0);
            }
            // The working copy takes count here. With count 0, remaining reaches -1 at the first
            // test, so the sequence doesn't stop after one value.
            enumerator.remaining = this.count;
            return enumerator;
        }
        [DebuggerHidden]
        IUntypedEnumerator IUntypedEnumerable.df() {
            return ((ITypedEnumerable<int>)this).GetEnumerator();
        }
    }
}
