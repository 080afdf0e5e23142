/*
 * Four movement phases, from stopped through starting and moving to stopping.
 */
using UnityEngine;

enum State {stopped, starting, moving, stopping}
