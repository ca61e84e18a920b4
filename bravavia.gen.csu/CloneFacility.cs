/*
 * Makes a copy of an object by creating a new instance of its runtime type and copying each public
 * field, cloning field values whose declared type is ICloneable and sharing all others. For fields
 * that are lists or dictionaries, a second pass clones each ICloneable element or value into the
 * copy's collection. The copy's collection is first replaced by a new one of the same type
 * whenever it is still the source's own collection, so the source is never written to.
 */
using System;
using System.Reflection;
using System.Collections;

namespace bravavia.gen.csu
{
	/// <summary>
	/// Summary description for CloneFacility.
	/// </summary>
	public class CloneFacility
	{
		public static System.Object Clone(Object o)
		{
			// Needs a public parameterless constructor on the runtime type; a null o throws at
			// GetType.
			Object clone = System.Activator.CreateInstance(o.GetType());

			// Both arrays come from the same Type, so target_FIA[i] and source_FIA[i] describe the
			// same field; i advances once per field at the end of the loop.
			FieldInfo[] target_FIA = clone.GetType().GetFields();
			FieldInfo[] source_FIA = o.GetType().GetFields();

			int i = 0;
			foreach (FieldInfo fi in source_FIA)
			{
				// The declared field type is tested, not the value, so an object-typed field that
				// holds a cloneable value is shared by reference.
				Type cloneableInterface = fi.FieldType.GetInterface("ICloneable", true);

				if (cloneableInterface != null)
				{
					// A null value in a cloneable field is copied as null.
					ICloneable cloneableValue = (ICloneable)fi.GetValue(o);
					target_FIA[i].SetValue(clone, cloneableValue == null ? null : cloneableValue.Clone());
				}
				else
				{
					target_FIA[i].SetValue(clone, fi.GetValue(o));
				}

				Type enumerableInterface = fi.FieldType.GetInterface("IEnumerable", true);

				// A null collection skips the element pass; the field was already copied as null
				// above.
				if (enumerableInterface != null && fi.GetValue(o) != null)
				{
					IEnumerable collection = (IEnumerable)fi.GetValue(o);

			        // The target's list or dictionary is the same object as the source's unless
			        // the field was cloned above; a shared one is first replaced by a copy.
			        // Elements are then replaced in the target's collection.
			        Type listInterface = target_FIA[i].FieldType.GetInterface("IList", true);
			        Type dictionaryInterface = target_FIA[i].FieldType.GetInterface("IDictionary", true);
					
					int j = 0;

					if (listInterface != null)
					{
						IList nl = (IList)target_FIA[i].GetValue(clone);

						foreach (Object _o in collection)
						{
							cloneableInterface = _o.GetType().GetInterface("ICloneable", true);

							if (cloneableInterface != null)
							{
								// The copy happens only on the first cloneable element. Example:
								// source [a, b] with only b cloneable: a is skipped at j = 0; at
								// b, a new list [a, b] goes into the clone, then nl[1] =
								// b.Clone().
								if (Object.ReferenceEquals(nl, collection))
								{
									nl = (IList)System.Activator.CreateInstance(nl.GetType());
									foreach (Object _e in collection)
										nl.Add(_e);
									target_FIA[i].SetValue(clone, nl);
								}
								ICloneable cloneableItem = (ICloneable)_o;
								nl[j] = cloneableItem.Clone();
							}
							// j counts every element, cloneable or not, so it stays the index of
							// _o in nl, because the copy keeps the source's order.
							j++;
						}
					}
					else
					{
						if (dictionaryInterface != null)
						{
							IDictionary nl = (IDictionary)target_FIA[i].GetValue(clone);

							j = 0;
							foreach (Object _o in (IDictionary)collection)
							{
								DictionaryEntry _de = (DictionaryEntry)_o;
								cloneableInterface = _de.Value.GetType().GetInterface("ICloneable", true);

								if (cloneableInterface != null)
								{
									// Keys are kept as they are and only values are cloned; writes
									// go to nl, which by now is a different object from the
									// dictionary being enumerated.
									if (Object.ReferenceEquals(nl, collection))
									{
										nl = (IDictionary)System.Activator.CreateInstance(nl.GetType());
										foreach (DictionaryEntry _e in (IDictionary)collection)
											nl.Add(_e.Key, _e.Value);
										target_FIA[i].SetValue(clone, nl);
									}
									ICloneable cloneableItem = (ICloneable)_de.Value;
									nl[_de.Key] = cloneableItem.Clone();
								}
								j++;
							}
						}
					}
				}

				i++;
			}

			return clone;
		}
	}
}
