/*
 * Declares a computer's power states and the ordered steps of its self test.
 */
using UnityEngine;

enum ComputerState {OFF, POST, ON, ERROR}
enum POSTState { START, POWER_TEST, MEM_TEST, VIDEO_TEST, CPU_TEST, COMPLETED }
