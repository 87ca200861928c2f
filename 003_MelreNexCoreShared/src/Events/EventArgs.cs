/*
 * Generic event argument that carries one read-only value and compares by that value. Two
 * instances are equal when their Values are equal under EqualityComparer<T>.Default, and == and !=
 * route through object.Equals to the same test.
 */
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Events
{
    public class EventArgs<T> : EventArgs, IEquatable<EventArgs<T>>
    {
        public T Value { get; }

        public EventArgs(T value)
        {
            Value = value;
        }

        public bool Equals(EventArgs<T> other)
        {
            // This == is the overloaded operator. object.Equals returns false for a non-null other
            // without calling back into Equals, so there is no recursion.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // There is no runtime type check here, unlike Equals(object), so a derived instance
            // with an equal Value compares equal through this overload.
            return EqualityComparer<T>.Default.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact runtime type match, so a derived instance never equals a base
            // instance here and the cast below cannot fail.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((EventArgs<T>)obj);
        }

        public override int GetHashCode()
        {
            // Built from Value only, so equal instances hash alike.
            return EqualityComparer<T>.Default.GetHashCode(Value);
        }

        public static bool operator ==(EventArgs<T> left, EventArgs<T> right)
        {
            // object.Equals handles null on either side, then calls the virtual Equals(object).
            return object.Equals(left, right);
        }

        public static bool operator !=(EventArgs<T> left, EventArgs<T> right)
        {
            return !object.Equals(left, right);
        }
    }
}
