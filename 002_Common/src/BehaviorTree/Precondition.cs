/*
 * Defines boolean conditions that behavior tree code can evaluate against an untyped context
 * object. Constant, negation and binary AND/OR/XOR types wrap other preconditions, so conditions
 * nest into a tree that is evaluated recursively with the same context passed to every node. A
 * delegate-backed leaf lets any custom check join that tree. The binary combinators have private
 * constructors and are built through their static Create methods.
 */
using System;

namespace BehaviorTree
{
    public abstract class Precondition 
    {
        /// <summary>
        /// Implementations return whether the condition holds for the given context.
        /// </summary>
        abstract public bool Evaluate(object context);
    }

    public class PreconditionTRUE: Precondition
    {
        override public bool Evaluate(object context)
        {
            return true;
        }
    }

    public class PreconditionFALSE: Precondition
    {
        override public bool Evaluate(object context)
        {
            return false;
        }
    }

    public class PreconditionNOT : Precondition
    {
        private Precondition m_lhs;

        public PreconditionNOT(Precondition lhs)
        {
            m_lhs = lhs;
        }

        override public bool Evaluate(object context)
        {
            // Inverts the wrapped result, so wrapping PreconditionTRUE yields false.
            return !m_lhs.Evaluate(context);
        }
    }

    public class PreconditionAND : Precondition
    {
        private Precondition m_lhs;
        private Precondition m_rhs;

        private PreconditionAND(Precondition lhs, Precondition rhs)
        {
            m_lhs = lhs;
            m_rhs = rhs;
        }

        public static PreconditionAND Create(Precondition lhs, Precondition rhs)
        {
            return new PreconditionAND(lhs, rhs);
        }

        override public bool Evaluate(object context)
        {
            // The && operator short-circuits: when lhs is false, rhs is never evaluated, so any
            // side effects on its side are skipped.
            return m_lhs.Evaluate(context) && m_rhs.Evaluate(context);
        }
    }

    public class PreconditionOR : Precondition
    {
        private Precondition m_lhs;
        private Precondition m_rhs;

        private PreconditionOR(Precondition lhs, Precondition rhs)
        {
            m_lhs = lhs;
            m_rhs = rhs;
        }

        public static PreconditionOR Create(Precondition lhs, Precondition rhs)
        {
            return new PreconditionOR(lhs, rhs);
        }

        override public bool Evaluate(object context)
        {
            // The || operator short-circuits: rhs runs only when lhs is false.
            return m_lhs.Evaluate(context) || m_rhs.Evaluate(context);
        }
    }

    public class PreconditionXOR : Precondition
    {
        private Precondition m_lhs;
        private Precondition m_rhs;

        private PreconditionXOR(Precondition lhs, Precondition rhs)
        {
            m_lhs = lhs;
            m_rhs = rhs;
        }

        public static PreconditionXOR Create(Precondition lhs, Precondition rhs)
        {
            return new PreconditionXOR(lhs, rhs);
        }

        override public bool Evaluate(object context)
        {
            // The ^ operator on bools always evaluates both sides and is true only when exactly
            // one side is true, e.g. true ^ true gives false.
            return m_lhs.Evaluate(context) ^ m_rhs.Evaluate(context);
        }
    }

    public class TPrecondition : Precondition
    {
        /// <summary>
        /// Receives the context object unchanged from Evaluate.
        /// </summary>
        private Func<object, bool> m_evaluator;

        public TPrecondition(Func<object, bool> func)
        {
            m_evaluator = func;
        }

        override public bool Evaluate(object context)
        {
            if (m_evaluator != null)
            {
                return m_evaluator(context);
            }
            // With no delegate set, this precondition passes, acting like PreconditionTRUE.
            return true;
        }
    }
}
