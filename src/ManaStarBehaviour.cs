/*
 * A mana star flies in a straight line toward where the player was when Activate ran. When it
 * touches the Player-tagged collider it restores manaDrop mana and hides itself.
 */
using UnityEngine;

public class ManaStarBehaviour : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 10.0f;
    public int manaDrop { get; set; }
    public bool startMove { get; set; }

    private Vector3 direction;
    void Update()
    {
        if (!startMove)
        {
            return;
        }

        // direction is in world space, so it is applied there, whatever the star's own rotation.
        transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            startMove = false;
            PlayerStat.instance.StarRestoreMana(manaDrop);
            this.gameObject.SetActive(false);
        
        }
        
    }

    public void Activate(Vector3 _position)
    {
        transform.position = _position;
        // The direction is fixed at activation, so the star does not follow the player afterwards;
        // normalizing keeps its speed at moveSpeed whatever the distance.
        direction = (PlayerStat.instance.playerPosition - _position).normalized;
        this.gameObject.SetActive(true);
        startMove = true;
    }
}
