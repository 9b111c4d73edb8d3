/*
 * Keeps an undo history and a redo history of Position objects on two stacks. Callers push entries
 * with QueueUnDo or QueueReDo. Undo pops the newest undo entry and moves it onto the redo stack,
 * and Redo does the reverse; both return null when their stack is empty.
 */
using System.Collections.Generic;
using EasyFirma.UserControls;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using DevExpress.Xpf.Editors.Helpers;
using System.Collections;
using EasyFirma.UserControls.ViewItems;
using System.Windows;

namespace EasyFirma.Konfig
{
    public class PositionCommandManager
    {
        /// <summary>
        /// The newest entry sits on top, so Undo and its variant always return the most recently
        /// queued Position first.
        /// </summary>
        Stack<Position> _UnDoStack = new Stack<Position>();
        Stack<Position> _ReDoStack = new Stack<Position>();

        public bool CanUnDo { get { return _UnDoStack.Count > 0; } }
        public bool CanReDo { get { return _ReDoStack.Count > 0; } }

        /// <summary>
        /// Pushing here leaves the redo stack as it is, so earlier redo entries stay available
        /// after a new edit is queued.
        /// </summary>
        public void QueueUnDo(Position pos)
        {
            _UnDoStack.Push(pos);
        }
        public void QueueReDo(Position pos)
        {
            _ReDoStack.Push(pos);
        }
        public void Clear()
        {
            _UnDoStack.Clear();
            _ReDoStack.Clear();
        }

        public Position Redo()
        {
            if (CanReDo)
            {
                Position pos = _ReDoStack.Pop();
                _UnDoStack.Push(pos);
                return (pos);
            }
            return null;
        }

        /// <summary>
        /// Pops without pushing onto the undo stack, so the returned Position leaves the history
        /// entirely.
        /// </summary>
        public Position ReDoWithoutUnDo()
        {
            if (CanReDo)
            {
                Position pos = _ReDoStack.Pop();
                return (pos);
            }
            return null;
        }

        public Position Undo()
        {
            if (CanUnDo)
            {
                Position pos = _UnDoStack.Pop();
                _ReDoStack.Push(pos);
                return (pos);
            }
            return null;
        }

        /// <summary>
        /// Counterpart of ReDoWithoutUnDo: the popped entry is not kept for a later Redo.
        /// </summary>
        public Position UndoWithoutReDo()
        {
            if (CanUnDo)
            {
                Position pos = _UnDoStack.Pop();
                return (pos);
            }
            return null;
        }
    }
}
