/*
 * Thin serializable aliases of the CSharpFunctionalExtensions value-object bases, keeping that
 * library's equality semantics.
 */
using System;
using CSharpFunctionalExtensions;

namespace Sky.NetCore.Model;

[Serializable]
public abstract class ValueObject : CSharpFunctionalExtensions.ValueObject {

}

[Serializable]
public abstract class ValueObject<T> : CSharpFunctionalExtensions.ValueObject<T> where T : ValueObject<T> {

}
