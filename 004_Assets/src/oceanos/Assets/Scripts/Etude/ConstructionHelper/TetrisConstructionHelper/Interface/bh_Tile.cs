/*
 * Base class that keeps a root object and its Deco component, with empty virtual input and Update
 * handlers that subclasses override.
 */
using UnityEngine;

public class bh_Tile {

    protected GameObject m_go_Root;
    protected Deco m_House;

    public bh_Tile(GameObject arg_Root) {
        m_go_Root = arg_Root;
        m_House = arg_Root.GetComponent<Deco>();
    }

    public virtual void onclick_handler_OK() {

    }

    public virtual void onclick_handler_Cancel() {

    }

    public virtual void onclick_handler_Rotate() {

    }

    public virtual void onclick_handler_Move() {

    }

    public virtual void ondrag_handler_Move() {

    }

    public virtual void Update() {

    }
}
