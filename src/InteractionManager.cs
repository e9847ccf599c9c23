/*
 * Base for behaviour scripts that drive an interactive object through InteractionManagerBridge.
 * The bridge calls attach from its ioStart, which stores the object as manager and then runs
 * onAwake. Every other hook does nothing or returns null unless overridden.
 */
using UnityEngine;

[RequireComponent(typeof(InteractionManagerBridge))]
/*!
 * \class InteractionManager
 * \brief Class that manages the high level operations
 */
public abstract class InteractionManager : MonoBehaviour {
    protected InteractiveObject manager;

    /// <summary>
    /// manager is set before onAwake, because overrides read components from it.
    /// </summary>
    public void attach(InteractiveObject io) {
        manager = io;
        onAwake();
    }

    protected virtual void onAwake() {
    }

    public virtual void onLook(long ms) {
    }

    public virtual void onVisible() {
    }

    public virtual void onControl() {
    }

    public virtual void onRelease() {
    }

    public virtual void onStared() {
    }

    public virtual void onLeftTilt() {
    }

    public virtual void onRightTilt() {
    }

    public virtual string getLeftHint() {
        return null;
    }

    public virtual string getRightHint() {
        return null;
    }

    /// <summary>
    /// Reads the attached object's name, so it needs attach to have run first.
    /// </summary>
    public virtual string getName() {
        return manager.transform.name;
    }
}
