// Replacement for the NIFTY Cloud mobile backend data store (namespace NCMB), not NCMB's code: only the members this
// game calls. The objects of every class are kept in one file, ncmb.txt in Application.persistentDataPath, shared by
// every launch as the cloud store is by every player: a line an object, its class name, a tab and its fields as JSON.
// As with the real service, the answer to a call comes on a later frame of the engine's loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace NCMB {
	public class NCMBException : Exception {
		public NCMBException(Exception inner) : base(inner.Message, inner) {}
	}

	public class NCMBObject {
		internal string className;
		internal Dictionary<string, object> fields = new Dictionary<string, object>();

		public NCMBObject(string className) { this.className = className; }

		public object this[string key] { get { return fields[key]; } }

		public void Add(string key, object value) { fields[key] = value; }

		public void SaveAsync(Action<NCMBException> callback) {
			NCMBManager.later(() => {
				File.AppendAllText(NCMBManager.path, className + "\t" + JsonSerializer.Serialize(fields) + "\n");
				return true;
			}, (ok, e) => callback(e));
		}
	}

	public class NCMBQuery<T> where T : NCMBObject {
		string className, order;
		List<KeyValuePair<string, object>> notEqual = new List<KeyValuePair<string, object>>();
		public int Limit = 100;

		public NCMBQuery(string className) { this.className = className; }

		public void OrderByDescending(string key) { order = key; }

		public void WhereNotEqualTo(string key, object value) { notEqual.Add(new KeyValuePair<string, object>(key, value)); }

		public void FindAsync(Action<List<T>, NCMBException> callback) { NCMBManager.later(() => matches().Take(Limit).ToList(), callback); }

		public void CountAsync(Action<int, NCMBException> callback) { NCMBManager.later(() => matches().Count(), callback); }

		IEnumerable<T> matches() {
			IEnumerable<NCMBObject> found = File.Exists(NCMBManager.path) ? File.ReadAllLines(NCMBManager.path).Select(l => l.Split('\t', 2)).Where(p => p[0] == className).Select(p => new NCMBObject(className) { fields = JsonSerializer.Deserialize<Dictionary<string, object>>(p[1]) }) : new NCMBObject[0];
			found = found.Where(o => notEqual.All(w => compare(o.fields.GetValueOrDefault(w.Key), w.Value) != 0));
			if (order != null) found = found.OrderByDescending(o => o.fields.GetValueOrDefault(order), Comparer<object>.Create(compare));
			return found.Cast<T>().ToList();
		}

		// Numbers compare as numbers, anything else by its text.
		static int compare(object a, object b) {
			JsonElement x = JsonSerializer.SerializeToElement(a), y = JsonSerializer.SerializeToElement(b);
			if (x.ValueKind == JsonValueKind.Number && y.ValueKind == JsonValueKind.Number) return x.GetDouble().CompareTo(y.GetDouble());
			return string.CompareOrdinal(x.ToString(), y.ToString());
		}
	}

	// Carries the answers: each comes on a frame after the one it was asked in, an NCMBException when the store can't be read or written.
	public class NCMBManager : MonoBehaviour {
		internal static string path = Path.Combine(Application.persistentDataPath, "ncmb.txt");
		static List<KeyValuePair<int, Action>> pending;

		internal static void later<R>(Func<R> work, Action<R, NCMBException> callback) {
			if (pending == null) {
				pending = new List<KeyValuePair<int, Action>>();
				new GameObject("NCMBManager").AddComponent<NCMBManager>();
			}
			pending.Add(new KeyValuePair<int, Action>(Time.frameCount, () => {
				R result = default(R);
				NCMBException error = null;
				try {
					result = work();
				} catch (Exception e) {
					error = new NCMBException(e);
				}
				callback(result, error);
			}));
		}

		void Update() {
			foreach (KeyValuePair<int, Action> p in pending.ToArray()) {
				if (p.Key < Time.frameCount) {
					pending.Remove(p);
					p.Value();
				}
			}
		}
	}
}
