/*
 * Defines a behavior-tree node hierarchy that is driven in three steps. Evaluate checks the node's
 * optional Precondition and then its own DoEvaluate. Tick runs the node and returns a
 * RunningStatus. Transition aborts whatever a node was doing and resets its progress. Composite
 * nodes (selectors, Sequence, NodeParallel, NodeLoop) store per-child cursors during Evaluate or
 * Tick and forward all three calls to children, while NodeTerminal leaves run an
 * enter/execute/exit lifecycle. Each node points back to its parent, so SetActiveNode carries the
 * currently running leaf up to every ancestor.
 */
using System;
using System.Collections.Generic;

namespace BehaviorTree
{
    /// <summary>
    /// Base node: it passes every evaluation and finishes immediately, and subclasses override the
    /// Do* hooks.
    /// </summary>
    public class Node
    {
        /// <summary>
        /// Created lazily by AddChild; null means the node has no children, and CheckIndex treats
        /// that as every index being out of range.
        /// </summary>
        protected List<Node> m_children;
        protected Node m_parent;
        /// <summary>
        /// Set through SetActiveNode from descendants, so an ancestor sees the leaf that is running
        /// below it, not just its direct child.
        /// </summary>
        protected Node m_activeNode;
        protected Node m_lastActiveNode;
        protected Precondition m_precondition;

        /// <summary>
        /// Children are attached in the order given, and each gets this node as its parent, so
        /// indices used by composites follow constructor order.
        /// </summary>
        public Node(Precondition pred = null, string name=null, params Node[] children)
        {
            m_name = string.IsNullOrEmpty(name) ? string.Empty : name;
            m_precondition = pred;

            if (children != null)
            {
                for (int i = 0; i < children.Length; i++)
                {
                    AddChild(children[i]);
                }
            }
        }

        public Node parent
        {
            get
            {
                return m_parent;
            }

            set
            {
                m_parent = value;
            }
        }

        private string m_name = string.Empty;
        public string name
        {
            get
            {
                return m_name;
            }

            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Recurses to the root, so every ancestor's active and previous-active node are updated
        /// together; passing null clears them all the way up.
        /// </summary>
        public void SetActiveNode(Node n)
        {
            m_lastActiveNode = m_activeNode;
            m_activeNode = n;
            if (m_parent != null)
            {
                m_parent.SetActiveNode(n);
            }
        }

        /// <summary>
        /// Returns this so calls can be chained when building a tree.
        /// </summary>
        public Node SetPrecondition(Precondition p)
        {
            if (m_precondition != p)
            {
                if (m_precondition != null)
                {
                    m_precondition = null;
                }
                m_precondition = p;
            }
            return this;
        }

        public Node AddChild(Node n)
        {
            if (m_children == null)
            {
                m_children = new List<Node>();
            }

            m_children.Add(n);
            // Setting the parent here is what lets SetActiveNode walk up from this child.
            n.parent = this;
            return this;
        }

        public bool Evaluate(object input)
        {
            // The precondition is checked first and short-circuits, so DoEvaluate, which in
            // composites also updates child cursors, does not run when the precondition fails.
            return ((m_precondition == null || m_precondition.Evaluate(input)) && DoEvaluate(input));
        }

        public void Transition(object input)
        {
            DoTransition(input);
        }

        public RunningStatus Tick(object input, object output)
        {
            return DoTick(input, output);
        }

        virtual protected bool DoEvaluate(object input)
        {
            return true;
        }

        virtual protected void DoTransition(object input)
        {
            
        }

        virtual protected RunningStatus DoTick(object input, object output)
        {
            return RunningStatus.Finish;
        }

        /// <summary>
        /// True only for an index into an existing child list; -1 is used throughout as "no child
        /// selected" and fails this check.
        /// </summary>
        protected bool CheckIndex(int index)
        {
            return m_children != null && index >= 0 && index < m_children.Count;
        }
    }

    public class PrioritySelector : Node
    {
        public PrioritySelector(Precondition pred = null, string name = null, params Node[] children) : base(pred, name, children)
        {
        }

        /// <summary>
        /// m_curSelectedIndex is the child chosen by the latest Evaluate, and m_lastSelectedIndex
        /// is the child actually being ticked. When they differ, the running child is interrupted.
        /// </summary>
        protected int m_curSelectedIndex = -1;
        protected int m_lastSelectedIndex = -1;

        /// <summary>
        /// Chooses the first child, in list order, whose Evaluate passes. Earlier children have
        /// priority, and the selection resets to -1 when none passes.
        /// </summary>
        protected override bool DoEvaluate(object input)
        {
            m_curSelectedIndex = -1;

            if (m_children != null)
            {
                for (int i = 0; i < m_children.Count; i++)
                {
                    Node n = m_children[i];
                    if (n.Evaluate(input))
                    {
                        m_curSelectedIndex = i;
                        if (BTDebugger.enabled)
                        {
                            Node child = m_children[m_curSelectedIndex];
                            BTDebugger.frameRecord.AppendFormat("PrioritySelector[{0}] select {1}\n", name, child.name);
                        }
                        return true;
                    }
                }

                return false;
            }
            return false;
        }

        protected override void DoTransition(object input)
        {
            // Aborts only the child that was being ticked, then forgets it, so the next Tick
            // starts the current selection fresh.
            if (CheckIndex(m_lastSelectedIndex))
            {
                m_children[m_lastSelectedIndex].Transition(input);
            }
            m_lastSelectedIndex = -1;
        }

        protected override RunningStatus DoTick(object input, object output)
        {
            RunningStatus status = RunningStatus.Finish;

            // Tick relies on Evaluate having run first this frame. If a different child now wins,
            // the previously running one is transitioned before the switch. For example, with
            // child 2 running and child 0 now passing, child 2 is aborted and child 0 starts.
            if (CheckIndex(m_curSelectedIndex) && m_lastSelectedIndex != m_curSelectedIndex)
            {
                if (CheckIndex(m_lastSelectedIndex))
                {
                    Node lastSelectedChild = m_children[m_lastSelectedIndex];
                    lastSelectedChild.Transition(input);
                }

                m_lastSelectedIndex = m_curSelectedIndex;
            }

            if (CheckIndex(m_lastSelectedIndex))
            {
                Node lastSelectedChild = m_children[m_lastSelectedIndex];
                status = lastSelectedChild.Tick(input, output);
                // Once the child stops executing, the selection is cleared, so a later Tick with
                // the same selection ticks it from the start.
                if(status != RunningStatus.Executing)
                {
                    m_lastSelectedIndex = -1;
                }
            }
            
            return status;
        }
    }

    /// <summary>
    /// Selector that keeps its current choice while that child still passes Evaluate, and falls
    /// back to the priority scan only when it fails.
    /// </summary>
    public class NonePrioritySelector : PrioritySelector
    {
        public NonePrioritySelector(Precondition pred = null, string name = null, params Node[] children) : base(pred, name, children)
	    {
	    }

        protected override bool DoEvaluate(object input)
        {
            // If the current child still passes, m_curSelectedIndex is left unchanged and the
            // earlier children are not re-evaluated.
            if(CheckIndex(m_curSelectedIndex))
            {
                var lastIndex = m_children[m_curSelectedIndex];
                if (lastIndex.Evaluate(input))
                {
                    return true;
                }
            }
            return base.DoEvaluate(input);
        }
    }

    public class Sequence : Node
    {
        public Sequence(Precondition pred = null, string name = null, params Node[] children) : base(pred, name, children)
        {
            m_currentNodeIndex = -1;
        }

        /// <summary>
        /// Index of the child currently running, or -1 before the first Tick and after the sequence
        /// completes or is aborted.
        /// </summary>
        private int m_currentNodeIndex;

        /// <summary>
        /// Only the next child to run is evaluated, so later children's preconditions are not
        /// checked until the sequence reaches them.
        /// </summary>
        protected override bool DoEvaluate(object input)
        {
            int checkIndex = (m_currentNodeIndex == -1 ? 0 : m_currentNodeIndex);
            if(CheckIndex(checkIndex))
            {
                Node child = m_children[checkIndex];
                if(child.Evaluate(input))
                {
                    return true;
                }
            }

            return false;
        }

        protected override void DoTransition(object input)
        {
            if (CheckIndex(m_currentNodeIndex))
            {
                Node child = m_children[m_currentNodeIndex];
                child.Transition(input);
            }

            m_currentNodeIndex = -1;
        }

        protected override RunningStatus DoTick(object input, object output)
        {
            RunningStatus status = RunningStatus.Finish;
            if(m_currentNodeIndex == -1)
            {
                m_currentNodeIndex = 0;
            }

            if (m_children != null)
            {
                // Runs one child per Tick, starting at index 0 when the sequence is idle.
                Node child = m_children[m_currentNodeIndex];
                status = child.Tick(input, output);
                if (status == RunningStatus.Finish)
                {
                    m_currentNodeIndex++;
                    // With three children, finishing child 0 moves the index to 1 and reports
                    // Executing; finishing child 2 makes the index 3, which equals Count, so it
                    // resets to -1 and Finish is returned.
                    if (m_currentNodeIndex == m_children.Count)
                    {
                        m_currentNodeIndex = -1;
                    }
                    else
                    {
                        status = RunningStatus.Executing;
                    }
                }
            }

            // A negative status from a child ends the whole sequence, so the next run starts again
            // from the first child.
            if(status < 0)
            {
                m_currentNodeIndex = -1;
            }

            return status;
        }
    }

    /// <summary>
    /// Leaf node: on its first Tick it calls DoEnter, then calls DoExecute on every Tick, and calls
    /// DoExit when DoExecute returns Finish or a negative status. A leaf that finishes at once goes
    /// through all three hooks in one Tick.
    /// </summary>
    public class NodeTerminal : Node
    {
        /// <summary>
        /// True between DoEnter and DoExit, so DoExit runs at most once per entry, either from Tick
        /// or from Transition.
        /// </summary>
        private bool m_needExit = false;
        private TerminalNodeStatus m_status = TerminalNodeStatus.Ready;

        public NodeTerminal(Precondition pred = null, string name = null, params Node[] children) : base(pred, name, children)
        {
            
        }

        /// <summary>
        /// An interrupted leaf that was entered gets DoExit with ERROR_Transition, and is then
        /// reset to Ready so the next Tick enters it again.
        /// </summary>
        protected override void DoTransition(object input)
        {
            if(m_needExit)
            {
                if (BTDebugger.enabled)
                {
                    BTDebugger.frameRecord.AppendFormat("Node [{0}] DoExit {1}\n", name, RunningStatus.ERROR_Transition);
                }
                DoExit(input, RunningStatus.ERROR_Transition);
            }

            SetActiveNode(null);
            m_status = TerminalNodeStatus.Ready;
            m_needExit = false;
        }

        protected override RunningStatus DoTick(object input, object output)
        {
            RunningStatus status = RunningStatus.Finish;

            // Both the Ready and Running branches can run in the same call, so DoExecute is called
            // on the same Tick as DoEnter.
            if(m_status == TerminalNodeStatus.Ready)
            {
                if (BTDebugger.enabled)
                {
                    BTDebugger.frameRecord.AppendFormat("Node [{0}] DoEnter\n", name);
                }
                DoEnter(input);
                m_needExit = true;
                m_status = TerminalNodeStatus.Running;
                SetActiveNode(this);
            }

            if (m_status == TerminalNodeStatus.Running)
            {
                if (BTDebugger.enabled)
                {
                    BTDebugger.frameRecord.AppendFormat("Node [{0}] DoExecute\n", name);
                }
                status = DoExecute(input, output);
                SetActiveNode(this);

                // Any negative status is treated like Finish and triggers the exit path below.
                if(status == RunningStatus.Finish || status < 0)
                {
                    m_status = TerminalNodeStatus.Finish;
                }
            }

            // Returns to Ready and clears the active node, so the next Tick enters the leaf again.
            if (m_status == TerminalNodeStatus.Finish)
            {
                if (m_needExit)
                {
                    if (BTDebugger.enabled)
                    {
                        BTDebugger.frameRecord.AppendFormat("Node [{0}] DoExit {1}\n", name, status);
                    }
                    DoExit(input, status);
                }
                m_status = TerminalNodeStatus.Ready;
                m_needExit = false;
                SetActiveNode(null);

                return status;
            }
            return status;
        }

        virtual protected void DoEnter(object input)
        { }

        virtual protected RunningStatus DoExecute(object input, object output)
        {
            return RunningStatus.Finish;
        }

        virtual protected void DoExit(object input, RunningStatus exitId)
        { }
    }

    public class NodeParallel : Node
    {
        /// <summary>
        /// One entry per child, holding that child's last result while the parallel node runs.
        /// Executing means the child still gets ticked.
        /// </summary>
        private List<RunningStatus> m_childNodeStatus;
        private ParallelFinishCondition m_finishCondition = ParallelFinishCondition.Or;

        public NodeParallel(Precondition pred = null, string name = null, params Node[] children)
            : base(pred, name, children)
        {
        }

        /// <summary>
        /// Grows the list with Executing entries, trims extra entries, or drops it when the count
        /// is zero or negative, keeping it the same length as the child list.
        /// </summary>
        private void ResizeStatus(int count)
        {
            if (count > 0)
            {
                if(m_childNodeStatus == null)
                {
                    m_childNodeStatus = new List<RunningStatus>();
                }

                if(count < m_childNodeStatus.Count)
                {
                    m_childNodeStatus.RemoveRange(count, m_childNodeStatus.Count - count);
                }
                else if(count > m_childNodeStatus.Count)
                {
                    for(int i = m_childNodeStatus.Count; i < count; i ++)
                    {
                        m_childNodeStatus.Add(RunningStatus.Executing);
                    }
                }
            }
            else
            {
                m_childNodeStatus = null;
            }
        }

        /// <summary>
        /// Passes only if every child passes; with no children it always passes.
        /// </summary>
        protected override bool DoEvaluate(object input)
        {
            if (m_children != null)
            {
                for (int i = 0; i < m_children.Count; i++)
                {
                    Node child = m_children[i];
                    if (!child.Evaluate(input))
                    {
                        return false;
                    }
                }
                return true;
            }
            return true;
        }

        protected override void DoTransition(object input)
        {
            // Resets every child's stored status to Executing and aborts each child.
            if(m_children != null && m_children.Count > 0)
            {
                ResizeStatus(m_children.Count);

                for (int i = 0; i < m_childNodeStatus.Count; i ++)
                {
                    m_childNodeStatus[i] = RunningStatus.Executing;
                    m_children[i].Transition(input);
                }
            }
        }

        protected override RunningStatus DoTick(object input, object output)
        {
            int finishCount = 0;

            if (m_children != null && m_children.Count > 0)
            {
                ResizeStatus(m_children.Count);

                for (int i = 0; i < m_children.Count; i ++)
                {
                    Node child = m_children[i];
                    // In Or mode, the first child to stop executing ends the whole node with
                    // Finish. All stored statuses reset to Executing, and children after it are
                    // not ticked on that call.
                    if(m_finishCondition == ParallelFinishCondition.Or)
                    {
                        if(m_childNodeStatus[i] == RunningStatus.Executing)
                        {
                            m_childNodeStatus[i] = child.Tick(input, output);
                        }

                        if(m_childNodeStatus[i] != RunningStatus.Executing)
                        {
                            for(int j = 0; j < m_childNodeStatus.Count; j ++)
                            {
                                m_childNodeStatus[j] = RunningStatus.Executing;
                            }
                            return RunningStatus.Finish;
                        }
                    }
                    else if(m_finishCondition == ParallelFinishCondition.And)
                    {
                        // In And mode, a child that already stopped is not ticked again, and it
                        // still counts toward finishCount on later Ticks.
                        if (m_childNodeStatus[i] == RunningStatus.Executing)
                        {
                            m_childNodeStatus[i] = child.Tick(input, output);
                        }

                        if(m_childNodeStatus[i] != RunningStatus.Executing)
                        {
                            ++finishCount;
                        }
                    }
                }

                // Finish is returned only when every child has stopped, and the statuses are reset
                // so the next run ticks all children again.
                if(finishCount == m_children.Count)
                {
                    for (int j = 0; j < m_children.Count; j++)
                    {
                        m_childNodeStatus[j] = RunningStatus.Executing;
                    }
                    return RunningStatus.Finish;
                }
                return RunningStatus.Executing;
            }
            return RunningStatus.Finish;
        }

        protected NodeParallel SetFinishCondition(ParallelFinishCondition cond)
        {
            m_finishCondition = cond;
            return this;
        }
    }

    /// <summary>
    /// Repeats its first child; only children[0] is ever used. loopCount of InfiniteLoop, which is
    /// -1, never ends on its own.
    /// </summary>
    public class NodeLoop : Node
    {
        public const int InfiniteLoop = -1;
        int m_loopCount;
        int m_curCount;

        public NodeLoop(Precondition pred = null, string name = null, int loopCount = InfiniteLoop, params Node[] children) : base(pred, name, children)
        {
            m_loopCount = loopCount;
            m_curCount = 0;
        }

        protected override bool DoEvaluate(object input)
        {
            bool isInfiniteLoop = (m_loopCount == InfiniteLoop);

            // m_curCount counts finished iterations. Once it reaches m_loopCount, Evaluate fails
            // until a Tick or Transition resets it.
            bool isOverLoop = (!isInfiniteLoop && m_curCount >= m_loopCount);

            if (isOverLoop)
            {
                return false;
            }

            if(CheckIndex(0))
            {
                Node child = m_children[0];
                if(child.Evaluate(input))
                {
                    return true;
                }
            }

            return false;
        }

        protected override void DoTransition(object input)
        {
            if(CheckIndex(0))
            {
                Node child = m_children[0];
                child.Transition(input);
            }
            m_curCount = 0;
        }

        protected override RunningStatus DoTick(object input, object output)
        {
            RunningStatus status = RunningStatus.Finish;

            if (CheckIndex(0))
            {
                Node child = m_children[0];
                status = child.Tick(input, output);
                // With loopCount 3, the first two child finishes raise m_curCount to 1 and 2 and
                // report Executing. The third raises it to 3, equal to m_loopCount, so Finish is
                // returned.
                if(status == RunningStatus.Finish)
                {
                    if(m_loopCount != InfiniteLoop)
                    {
                        ++m_curCount;
                        if(m_curCount != m_loopCount)
                        {
                            status = RunningStatus.Executing;
                        }
                    }
                    else
                    {
                        status = RunningStatus.Executing;
                    }
                }
            }
            // Any non-Executing result, whether the loop completed or the child returned another
            // status, resets the count for the next run.
            if(status != RunningStatus.Executing)
            {
                m_curCount = 0;
            }

            return status;
        }
    }
}
