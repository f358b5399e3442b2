/*
 * Fades a sprite's alpha up to 1 and back to 0 a set number of times. Begin sets the count. Update
 * must be called every frame: it moves alpha linearly and counts down by one after each full
 * in-and-out. End zeroes the count and makes the sprite transparent.
 */
using UnityEngine;

class Flash
{
    enum Fade
    {
        IN,
        OUT
    }

    tk2dBaseSprite m_widget;
    Color color;
    float m_halfCycle;
    int m_times;
    Fade state;
    int dir = 1;

    public Flash(tk2dBaseSprite widget, float cycle)
    {
        m_widget = widget;
        // The cycle is halved here and halved again in the setter, so a cycle of 0.8 stores 0.2 s
        // per fade direction and one full flash takes 0.4 s.
        this.cycle = cycle / 2f;
        End();
    }

    public int times
    {
        get
        {
            return m_times;
        }
        set
        {
            // Values of zero or below are ignored, so Begin(0) leaves the current count unchanged.
            if (value > 0)
            {
                m_times = value;
            }
        }
    }

    public float cycle
    {
        get
        {
            return m_halfCycle;
        }
        set
        {
            if (value > 0f)
            {
                m_halfCycle = value / 2f;
            }
        }
    }

    public void End()
    {
        m_times = 0;
        // The sprite's current color is cached, and Update works from this copy, changing only its
        // alpha.
        color = m_widget.color;
        color.a = 0f;
        m_widget.color = color;
    }

    public void Update()
    {
        if (m_times <= 0)
        {
            return;
        }
        // Alpha can pass beyond 1 or 0 by one frame's step before the direction flips.
        color.a += dir * Time.deltaTime / m_halfCycle;
        m_widget.color = color;
        switch (state)
        {
            case Fade.IN:
                if (color.a >= 1f)
                {
                    state = Fade.OUT;
                    dir = -1;
                }
                break;

            case Fade.OUT:
                if (color.a <= 0f)
                {
                    state = Fade.IN;
                    dir = 1;
                    m_times--;
                }
                break;
        }
    }

    public void Begin(int times)
    {
        this.times = times;
    }
}
