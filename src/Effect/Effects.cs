/*
 * Advances a set of effects one step per Process call through each effect's enumerator and removes
 * effects whose enumerator is finished. Paint draws the effects that remain, in the order they
 * were added.
 */
using System.Collections;
using System.Collections.Generic;

namespace Effect
{
	class Info
	{
		public bool remove;
		public IEffect effect;
		public IEnumerator iterator;
	}

	class Effects
	{
		private List<Info> effects = new List<Info>();

		public void Add(IEffect effect)
		{
			var info = new Info();
			info.remove = false;
			info.effect = effect;
			info.iterator = effect.GetIterator();
			this.effects.Add(info);
		}

		public void Process()
		{
			foreach (var e in this.effects)
			{
				if (e.iterator.MoveNext() == false)
				{
					e.remove = true;
				}
			}
			bool restart;
			// Removal is done outside the first pass, and the scan restarts after each Remove,
			// because a List cannot change while it is enumerated.
			do
			{
				restart = false;
				foreach (var e in this.effects)
				{
					if (e.remove)
					{
						this.effects.Remove(e);
						restart = true;
						break;
					}
				}
			} while (restart);
		}

		public void Paint()
		{
			foreach (var e in this.effects)
			{
				e.effect.Paint();
			}
		}

		public int Count { get { return effects.Count; } }
		public bool Exist { get { return this.effects.Count > 0; } }
	}
}
