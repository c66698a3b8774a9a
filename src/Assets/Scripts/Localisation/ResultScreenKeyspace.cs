/*
 * Closes LocalisationKeyspace over ResultScreenKeys, adding no members of its own.
 */
using UnityEngine;

public class ResultScreenKeyspace : LocalisationKeyspace<ResultScreenKeys> { }
