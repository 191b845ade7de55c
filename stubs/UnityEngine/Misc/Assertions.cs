// Stand-in for UnityEngine.Assertions (Unity engine): Assert methods that throw AssertionException on failure.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string aMessage, string aUserMessage) : base(aUserMessage == null ? aMessage : aMessage + "\n" + aUserMessage)
        {
        }
    }

    public static class Assert
    {
        private static void Fail(string aMessage, string aUserMessage)
        {
            throw new AssertionException(aMessage, aUserMessage);
        }

        public static void IsTrue(bool aCondition, string aMessage = null)
        {
            if (!aCondition)
            {
                Fail("Value was False", aMessage);
            }
        }

        public static void IsNotNull(object aValue, string aMessage = null)
        {
            if (aValue == null || (aValue is Object lObject && lObject == null))
            {
                Fail("Value was Null", aMessage);
            }
        }

        public static void AreEqual<T>(T aExpected, T aActual, string aMessage = null)
        {
            if (!EqualityComparer<T>.Default.Equals(aExpected, aActual))
            {
                Fail("Values are not equal.\nExpected: " + aExpected + " == " + aActual, aMessage);
            }
        }
    }
}
