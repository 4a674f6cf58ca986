/*
 * Serves as a lightweight tree node for battle logic. Each node holds a position, an optional
 * GameObject, a parent link, child nodes and a list of MatchBehavior components looked up by type.
 * Adding a component calls its Init with the owner, and removing one calls its Destroy. Setting
 * isAlive to false only marks a node or behavior; Clean removes it later, working bottom-up
 * through the tree.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MatchObject
{
	private MatchObject _parent;
	private Vector3 _position = Vector3.zero;
	private List<MatchObject> _children = new List<MatchObject>();
	private GameObject _gameObject;
	private List<MatchBehavior> _behaviors = new List<MatchBehavior>();

	/// <summary>
	/// Setting this to false marks the node for removal at its parent's next Clean.
	/// </summary>
	public bool isAlive = true;

	public MatchObject()
	{
	}

	public MatchObject(GameObject gameObject)
	{
		_gameObject = gameObject;
	}

	public event Action onPosition;

	public Vector3 position
	{
		get
		{
			return _position;
		}
		// onPosition fires on every assignment, even when the value is unchanged.
		set
		{
			if (value != _position)
			{
				_position = value;
			}

			if (onPosition != null)
			{
				onPosition();
			}
		}
	}

	public MatchObject parent
	{
		get
		{
			return _parent;
		}
	}

	public List<MatchObject> children
	{
		get
		{
			return _children;
		}
	}

	public GameObject gameObject
	{
		get
		{
			return _gameObject;
		}
	}

	public void AddChild(MatchObject mo)
	{
		mo._parent = this;
		_children.Add(mo);
	}

	/// <summary>
	/// Destroys the child's descendants and components, then detaches it.
	/// </summary>
	public void RemoveChild(MatchObject mo)
	{
		mo.Destroy();
		_children.Remove(mo);
		mo._parent = null;
	}

	public void RemoveAllChild()
	{
		// Two passes: MatchBehavior.Destroy runs on every child before any child is removed.
		for (int i = _children.Count - 1; i >= 0; i--)
		{
			MatchBehavior.Destroy(_children[i]);
		}
		for (int i = _children.Count - 1; i >= 0; i--)
		{
			RemoveChild(_children[i]);
		}
	}

	public T AddComponent<T>() where T : MatchBehavior
	{
		return AddComponent(typeof(T)) as T;
	}

	public MatchBehavior AddComponent(Type type)
	{
		// CreateInstance looks the type up by its short name and needs a public parameterless
		// constructor. If either fails, the result is null and Init throws.
		MatchBehavior behavior = type.Assembly.CreateInstance(type.Name) as MatchBehavior;
		behavior.Init(this);
		_behaviors.Add(behavior);
		return behavior;
	}

	public MatchBehavior AddComponent(MatchBehavior behavior)
	{
		behavior.Init(this);
		_behaviors.Add(behavior);
		return behavior;
	}

	public T GetComponent<T>() where T : MatchBehavior
	{
		// Returns the first behavior of type T or a subclass, or null.
		return _behaviors.Find((b) => b is T) as T;
	}

	public MatchBehavior GetComponent(Type type)
	{
		return _behaviors.Find((b) => b.GetType() == type || b.GetType().IsSubclassOf(type));
	}

	public List<T> GetComponents<T>() where T : MatchBehavior
	{
		List<T> list = new List<T>();
		_behaviors.ForEach((c) =>
		{
			if (c is T)
			{
				list.Add(c as T);
			}

		});
		return list;
	}

	public List<MatchBehavior> GetComponents(Type type)
	{
		return _behaviors.FindAll((b) => b.GetType() == type || b.GetType().IsSubclassOf(type));
	}

	public List<T> GetComponentsInChildren<T>() where T : MatchBehavior
	{
		List<T> list = new List<T>();
		// Direct children's components come first, then each child's descendants, recursively.
		_children.ForEach((c) => list.AddRange(c.GetComponents<T>()));
		_children.ForEach((c) => list.AddRange(c.GetComponentsInChildren<T>()));
		return list;
	}

	public List<MatchBehavior> GetComponentsInChildren(Type type)
	{
		List<MatchBehavior> list = new List<MatchBehavior>();
		_children.ForEach((c) => list.AddRange(c.GetComponents(type)));
		_children.ForEach((c) => list.AddRange(c.GetComponentsInChildren(type)));
		return list;
	}

	public bool RemoveComponent(MatchBehavior behavior)
	{
		behavior.Destroy();
		return _behaviors.Remove(behavior);
	}

	/// <summary>
	/// Children are destroyed first, then this node's own behaviors in reverse order. The node
	/// stays attached to its parent.
	/// </summary>
	public void Destroy()
	{
		foreach (var child in _children)
		{
			child.Destroy();
		}
		for (int i = _behaviors.Count - 1; i >= 0; i--)
		{
			RemoveComponent(_behaviors[i]);
		}
		_behaviors.Clear();
		_children.Clear();
	}

	public void Clean() {
		// Dead behaviors are copied out first so that removing them doesn't alter the list being
		// searched.
		var temp = _behaviors.FindAll((b) => b.isAlive == false);
		for (int j = temp.Count - 1; j >= 0; j--)
        {
			RemoveComponent(temp[j]);
		}

		_children.ForEach((c)=>
        {
			c.Clean();
        });

        // Children are cleaned before the dead ones are removed, and the reverse loop keeps
        // indices valid.
        for (int i = _children.Count - 1; i >= 0; i--)
		{
			if (_children[i].isAlive == false)
			{
				RemoveChild(_children[i]);
			}
		}
	}
}
