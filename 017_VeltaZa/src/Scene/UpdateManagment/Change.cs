/*
 * Records one modification in a scene graph: the owner of the changed value, the kind of change,
 * and the values before and after. Static helpers shorten a list of changes by merging repeats and
 * dropping entries covered by a broader change, or sum the list up as text. The ChangeKind integer
 * is read as two 16-bit halves, a high target half and a low operation half.
 */
using System.Collections.ObjectModel;
using System.Text;
using System.Collections.Generic;

namespace VeltaZa.Scene.UpdateManagment
{
	public class Change
	{
		public SceneGraph SceneGraph { get; set; }
		public object Owner { get; set; }
		public ChangeKind Kind { get; set; }
		public object OldValue { get; set; }
		public object NewValue { get; set; }

		public Change(SceneGraph sceneGraph, object owner, ChangeKind kind, object oldValue, object newValue)
		{
			SceneGraph = sceneGraph;
			Owner = owner;
			Kind = kind;
			OldValue = oldValue;
			NewValue = newValue;
		}

		/// <summary>
		/// Walks backward and compares each later entry with the ones before it. A later duplicate
		/// copies its NewValue into the earlier entry, which keeps its own OldValue, and is then
		/// removed; a later entry that an earlier whole-target change generalizes is removed
		/// without merging.
		/// </summary>
		public static void RemoveDuplicates(Collection<Change> hooks)
		{
			for (int outerIndex = hooks.Count - 1; outerIndex >= 0; outerIndex--)
			{
				for (int innerIndex = 0; innerIndex < outerIndex; innerIndex++)
				{
					if (hooks[outerIndex].IsDuplicate(hooks[innerIndex]))
					{
						hooks[innerIndex].NewValue = hooks[outerIndex].NewValue;
						hooks.RemoveAt(outerIndex);
						outerIndex--;
						break;
					}
					if (hooks[innerIndex].IsGeneralization(hooks[outerIndex]))
					{
						hooks.RemoveAt(outerIndex);
						outerIndex--;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Counts entries by kind and by owner; owners are grouped by their own equality and
		/// printed with ToString.
		/// </summary>
		public static string AnalyseChanges(Collection<Change> hooks)
		{
			var counter = new Dictionary<ChangeKind, int>();
			var counter2 = new Dictionary<object, int>();

			foreach (Change hook in hooks)
			{
				if (!counter.ContainsKey(hook.Kind))
				{
					counter.Add(hook.Kind, 0);
				}
				counter[hook.Kind]++;
				if (!counter2.ContainsKey(hook.Owner))
				{
					counter2.Add(hook.Owner, 0);
				}
				counter2[hook.Owner]++;
			}

			var sb = new StringBuilder();
			sb.AppendLine("*** By kind:");
			foreach (var pair in counter)
			{
				sb.AppendLine(string.Format("{0} : {1}", pair.Key, pair.Value));
			}

			sb.AppendLine();
			sb.AppendLine("*** By Owner");
			foreach (var pair in counter2)
			{
				sb.AppendLine(string.Format("{0} : {1}", pair.Key, pair.Value));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Owner is compared with ==, which for object means reference identity.
		/// </summary>
		public bool IsDuplicate(Change change)
		{
			return Kind == change.Kind && Owner == change.Owner;
		}

		/// <summary>
		/// Example: for the same owner, kind 0x00030000 generalizes 0x00030007 because its low half
		/// is zero and the high halves match; it also generalizes a change of its own kind.
		/// </summary>
		public bool IsGeneralization(Change change)
		{
			int ownOperationIndex = (int) (Kind) & 65535;
			int ownTargetIndex = (int) (Kind) & -65536;
			int changeTargetIndex = (int) (change.Kind) & -65536;

			return
				ownOperationIndex == 0 &&
				ownTargetIndex == changeTargetIndex &&
				Owner == change.Owner;
		}

		public override string ToString()
		{
			return string.Format("Kind:[{0}];Owner:[{1}];OldValue:[{2}];NewValue:[{3}]", Kind, Owner, OldValue, NewValue);
		}
	}
}
