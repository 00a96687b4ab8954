/*
 * A generic tree where each node holds a value, its ordered children and its parent. Children are
 * created only through AddChild, which sets Parent; a root's Parent stays null. Traverse and
 * Flatten walk the subtree depth-first, visiting a parent before its children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DordaTix
{
    public class TreeNode<T>
    {
        private readonly T _value;
        private readonly List<TreeNode<T>> _children = new List<TreeNode<T>>();

        public TreeNode(T value)
        {
            _value = value;
        }

        public TreeNode<T> this[int i]
        {
            get { return _children[i]; }
        }

        public TreeNode<T> Parent { get; private set; }

        public T Value { get { return _value; } }

        public ReadOnlyCollection<TreeNode<T>> Children
        {
            get { return _children.AsReadOnly(); }
        }

        public TreeNode<T> AddChild(T value)
        {
            var node = new TreeNode<T>(value) { Parent = this };
            _children.Add(node);
            return node;
        }

        public TreeNode<T>[] AddChildren(params T[] values)
        {
            // Each value becomes a new child, appended in argument order; ToArray forces the lazy
            // Select, so every child is added before the method returns.
            return values.Select(AddChild).ToArray();
        }

        public bool RemoveChild(TreeNode<T> node)
        {
            return _children.Remove(node);
        }

        public void Traverse(Action<T> action)
        {
            action(Value);
            foreach (var child in _children)
                child.Traverse(action);
        }

        public IEnumerable<T> Flatten()
        {
            // Union drops repeated values, so a subtree holding the same value twice yields it
            // only once.
            return new[] { Value }.Union(_children.SelectMany(x => x.Flatten()));
        }
    }
}
